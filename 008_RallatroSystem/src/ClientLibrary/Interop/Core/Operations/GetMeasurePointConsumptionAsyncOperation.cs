using Rallatro.Data;

namespace Rallatro.Core
{
	/// <summary>
	/// Представляет объект, описывающий операцию получения потребления точки учета.
	/// </summary>
	public class GetMeasurePointConsumptionAsyncOperation : AsyncOperation
	{
		/// <summary>
		/// Возвращает тип параметров.
		/// </summary>
		internal DeviceDataType DataType { get; private set; }
		
		/// <summary>
		/// The data type is fixed when the operation is created and stays readable internally until
		/// the result arrives.
		/// </summary>
		internal GetMeasurePointConsumptionAsyncOperation(DeviceDataType dataType,
		                                                  AsyncOperationCallback callback, object userState,
		                                                  System.ComponentModel.ISynchronizeInvoke synchronizeInvoke)
			: base(callback, userState, synchronizeInvoke)
		{
			this.DataType = dataType;
		}
		
		/// <summary>
		/// Ожидает завершения операции, выбрасывает исключение, если это потребуется, и возвращает
		/// получившийся результат.
		/// </summary>
		public MeasurePointConsumptionRecordCollection EndGet()
		{
			// Throws InvalidCastException if the completed result is not a
			// MeasurePointConsumptionRecordCollection.
			return (MeasurePointConsumptionRecordCollection)this.GetResult();
		}
	}
}
