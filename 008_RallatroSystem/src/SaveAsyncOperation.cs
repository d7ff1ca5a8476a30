using System.ComponentModel;

namespace Rallatro
{
    /// <summary>
    /// Асинхронная операция для сохранения объекта на сервере.
    /// </summary>
    public class SaveAsyncOperation : AsyncOperation
    {
        /// <summary>
        /// Получает параметры.
        /// </summary>
        /// <param name="callback">Способ, которым будет информироваться о завершении операции.</param>
        /// <param name="userState">Определенный приложением объект, который отличает эту операцию от других запущенных операций.</param>
        /// <param name="synchronizeInvoke">Объект, представляющий контекст выполнения.</param>
        internal SaveAsyncOperation(AsyncOperationCallback callback, object userState, ISynchronizeInvoke synchronizeInvoke)
            : base(callback, userState, synchronizeInvoke)
        {
        }

        /// <summary>
        /// Вызывается клиентом, когда вызывающий его поток обрабатывает обратный вызов <see cref="SaveAsyncOperation"/>.
        /// </summary>
        public void EndSave()
        {
            // The result value is ignored because EndSave is void. The call remains so that
            // whatever GetResult does on completion also applies to a save.
            GetResult();
        }
    }
}
