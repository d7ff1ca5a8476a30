namespace Rallatro.Core
{
	/// <summary>
	/// Представляет объект, описывающий операцию получения списка дополнительных атрибутов.
	/// </summary>
	public class GetCustomAttributeListAsyncOperation : AsyncOperation
	{
		internal GetCustomAttributeListAsyncOperation(AsyncOperationCallback callback, object userState, System.ComponentModel.ISynchronizeInvoke synchronizeInvoke)
			: base(callback, userState, synchronizeInvoke)
		{
		}
		
		/// <summary>
		/// Ожидает завершения операции, выбрасывает исключение, если это потребуется, и возвращает
		/// получившийся результат.
		/// </summary>
		public CustomAttribute[] EndGetList()
		{
			// A result that is not a CustomAttribute array throws InvalidCastException; null
			// passes through.
			return (CustomAttribute[])this.GetResult();
		}
	}
}
