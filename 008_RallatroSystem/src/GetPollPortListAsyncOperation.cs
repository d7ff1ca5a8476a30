using Rallatro.Security;
using System.ComponentModel;

namespace Rallatro.Poll
{
    /// <summary>
    /// Асинхронная операция для получения списка настроек порта опроса.
    /// </summary>
    public class GetPollPortListAsyncOperation : AsyncOperation
    {
        /// <summary>
        /// Получает параметры.
        /// </summary>
        /// <param name="callback">Способ, которым будет информироваться о завершении операции.</param>
        /// <param name="userState">Определенный приложением объект, который отличает эту операцию от других запущенных операций.</param>
        /// <param name="synchronizeInvoke">Объект, представляющий контекст выполнения.</param>
        internal GetPollPortListAsyncOperation(AsyncOperationCallback callback, object userState, ISynchronizeInvoke synchronizeInvoke)
            : base(callback, userState, synchronizeInvoke)
        { }

        /// <summary>
        /// Вызывается клиентом, когда вызывающий его поток обрабатывает обратный вызов <see cref="GetPollPortListAsyncOperation"/>.
        /// </summary>
        /// <returns>Информация о запрошенных настройках порта опроса.</returns>
        public PollPort[] EndGetList()
        {
            // This is a reference cast, so a null result comes back as null, while a result that
            // is not a PollPort array throws InvalidCastException.
            return (PollPort[])GetResult();
        }
    }
}
