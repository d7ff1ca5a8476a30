using System;

using Rallatro.Data;

namespace Rallatro.Core
{
	/// <summary>
	/// Представляет объект, описывающий операцию получения показаний точки учета.
	/// </summary>
	public class GetMeasurePointTotalsAsyncOperation : AsyncOperation
	{
		/// <summary>
		/// Возвращает начальную дату запрошенного диапазона.
		/// </summary>
		internal DateTime StartDate { get; private set; }
		
		/// <summary>
		/// Возвращает конечную дату запрошенного диапазона.
		/// </summary>
		internal DateTime EndDate { get; private set; }
		
		/// <summary>
		/// Возвращает настройки операции.
		/// </summary>
		internal MeasurePointGetTotalsOptions Options { get; private set; }
		
		/// <summary>
		/// The range and options are stored unchecked and stay fixed for the life of the operation.
		/// Start after end and null options are not rejected here.
		/// </summary>
		internal GetMeasurePointTotalsAsyncOperation(DateTime startDate, DateTime endDate, MeasurePointGetTotalsOptions options,
		                                             AsyncOperationCallback callback, object userState,
		                                             System.ComponentModel.ISynchronizeInvoke synchronizeInvoke)
			: base(callback, userState, synchronizeInvoke)
		{
			this.StartDate = startDate;
			this.EndDate = endDate;
			this.Options = options;
		}
		
		/// <summary>
		/// Ожидает завершения операции, выбрасывает исключение, если это потребуется, и возвращает
		/// получившийся результат.
		/// </summary>
		public MeasurePointTotalsRecordCollection EndGet()
		{
			// Throws InvalidCastException if the completed result is not a
			// MeasurePointTotalsRecordCollection.
			return (MeasurePointTotalsRecordCollection)this.GetResult();
		}
	}
}
