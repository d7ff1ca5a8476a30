using Rallatro.Networking;
using Rallatro.Common;
using Rallatro.Serialization;

namespace Rallatro.Core
{
	/// <summary>
	/// Представляет объект, описывающий операцию обновления потребления точками учета.
	/// </summary>
	public class SetMeasurePointConsumptionAsyncOperation : AsyncOperation
	{
		internal SetMeasurePointConsumptionAsyncOperation(AsyncOperationCallback callback, object userState, System.ComponentModel.ISynchronizeInvoke synchronizeInvoke)
			: base(callback, userState, synchronizeInvoke)
		{
		}
		
		/// <summary>
		/// Ожидает завершения операции и выбрасывает исключение, если это потребуется.
		/// </summary>
		public void EndSetConsumption()
		{
			// The result value is discarded; this call exists only to wait and surface a failure.
			this.GetResult();
		}
	}
}
