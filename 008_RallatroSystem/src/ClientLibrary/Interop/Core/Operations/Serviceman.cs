using Rallatro.Networking;
using Rallatro.Common;
using Rallatro.Serialization;
using Rallatro.Interop;

namespace Rallatro.Core
{
	/// <summary>
	/// Представляет объект, описывающий операцию получения сотрудника обслуживающей организации.
	/// </summary>
	public class GetServicemanAsyncOperation : AsyncOperation
	{
		internal GetServicemanAsyncOperation(AsyncOperationCallback callback, object userState, System.ComponentModel.ISynchronizeInvoke synchronizeInvoke)
			: base(callback, userState, synchronizeInvoke)
		{
		}
		
		/// <summary>
		/// Ожидает завершения операции, выбрасывает исключение, если это потребуется, и возвращает
		/// получившийся результат.
		/// </summary>
		public Serviceman EndGet()
		{
			// A result of another type throws InvalidCastException; null passes through.
			return (Serviceman)this.GetResult();
		}
	}
}
