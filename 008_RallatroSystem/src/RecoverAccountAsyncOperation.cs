using System.ComponentModel;

namespace Rallatro.Security
{
    /// <summary>
    /// Асинхронная операция для сброса пароля учетной записи.
    /// </summary>
    public sealed class RecoverAccountAsyncOperation : ServerRequestAsyncOperation
    {
        /// <summary>
        /// Получает параметры.
        /// </summary>
        /// <param name="callback">Способ, которым будет информироваться о завершении операции.</param>
        /// <param name="userState">Определенный приложением объект, который отличает эту операцию от других запущенных операций.</param>
        /// <param name="synchronizeInvoke">Объект, представляющий контекст выполнения.</param>
        internal RecoverAccountAsyncOperation(int operationId, AsyncOperationCallback callback, object userState, ISynchronizeInvoke synchronizeInvoke)
            : base(operationId, callback, userState, synchronizeInvoke)
        {}

        /// <summary>
        /// Вызывается клиентом, когда вызывающий его поток обрабатывает обратный вызов <see cref="RecoverAccountAsyncOperation"/>.
        /// </summary>
        public void EndRecoverAccount()
        {
            // The value is discarded because this operation returns nothing to the caller.
            // GetResult is still called, so whatever it does when the operation ends also happens
            // here.
            GetResult();
        }
    }
}
