namespace Rallatro.Core
{
	/// <summary>
	/// Представляет объект, описывающий операцию получения дополнительного атрибута.
	/// </summary>
	public class GetCustomAttributeAsyncOperation : AsyncOperation
	{
		internal GetCustomAttributeAsyncOperation(AsyncOperationCallback callback, object userState, System.ComponentModel.ISynchronizeInvoke synchronizeInvoke)
			: base(callback, userState, synchronizeInvoke)
		{
		}
		
		/// <summary>
		/// Ожидает завершения операции, выбрасывает исключение, если это потребуется, и возвращает
		/// получившийся результат.
		/// </summary>
		public CustomAttribute EndGet()
		{
			// A result of another type throws InvalidCastException here, while a null result
			// passes through as null.
			return (CustomAttribute)this.GetResult();
		}
	}
}
