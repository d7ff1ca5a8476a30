using Rallatro.Common;
using System.ComponentModel;

namespace Rallatro
{
    /// <summary>
    /// Асинхронная операция для остановки задачи.
    /// </summary>
    public class StopTaskAsyncOperation : AsyncOperation
    {
        /// <summary>
        /// Получает параметры.
        /// </summary>
        /// <param name="callback">Способ, которым будет информироваться о завершении операции.</param>
        /// <param name="userState">Определенный приложением объект, который отличает эту операцию от других запущенных операций.</param>
        /// <param name="synchronizeInvoke">Объект, представляющий контекст выполнения.</param>
        internal StopTaskAsyncOperation(AsyncOperationCallback callback, object userState, ISynchronizeInvoke synchronizeInvoke)
            : base(callback, userState, synchronizeInvoke)
        { }

        /// <summary>
        /// Вызывается клиентом, когда вызывающий его поток обрабатывает обратный вызов <see cref="StopTaskAsyncOperation"/>.
        /// </summary>
        /// <returns>Ошибка, если задача отсутствует в рабочей очереди.</returns>
        public PropertyBag EndStopTask()
        {
            // This is a reference cast: a null result is returned as null, and a result of any
            // other type throws InvalidCastException.
            return (PropertyBag)GetResult();
        }
    }
}
