using System;

using Rallatro.Data;

namespace Rallatro.Core
{
	/// <summary>
	/// Представляет объект, описывающий операцию получения потребления точки учета.
	/// </summary>
	public class GetMeasurePointConsumptionAsyncOperationEx : AsyncOperation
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
		internal MeasurePointGetConsumptionOptions Options { get; private set; }
		
		/// <summary>
		/// The range and options are stored without validation. Start after end and null options
		/// are not rejected here, and none of them can change once the operation exists.
		/// </summary>
		internal GetMeasurePointConsumptionAsyncOperationEx(DateTime startDate, DateTime endDate, MeasurePointGetConsumptionOptions options,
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
		public MeasurePointConsumption EndGet()
		{
			// Throws InvalidCastException if the completed result is not a
			// MeasurePointConsumption.
			return (MeasurePointConsumption)GetResult();
		}
	}
}
