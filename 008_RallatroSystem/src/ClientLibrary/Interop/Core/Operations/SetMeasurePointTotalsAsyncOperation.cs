using Rallatro.Networking;
using Rallatro.Common;
using Rallatro.Serialization;

namespace Rallatro.Core
{
	/// <summary>
	/// Представляет объект, описывающий операцию обновления показаний точками учета.
	/// </summary>
	public class SetMeasurePointTotalsAsyncOperation : AsyncOperation
	{
		internal SetMeasurePointTotalsAsyncOperation(AsyncOperationCallback callback, object userState, System.ComponentModel.ISynchronizeInvoke synchronizeInvoke)
			: base(callback, userState, synchronizeInvoke)
		{
		}
		
		/// <summary>
		/// Ожидает завершения операции и выбрасывает исключение, если это потребуется.
		/// </summary>
		public void EndSetTotals()
		{
			// The result value is discarded; the call only waits and rethrows a failure.
			this.GetResult();
		}
	}
}
