using Rallatro.Common;
using System.ComponentModel;

namespace Rallatro.Poll
{
    /// <summary>
    /// Асинхронная операция для проверки готовности подключения к удаленной консоли.
    /// </summary>
    public class ConnectRemoteConsoleAsyncOperation : AsyncOperation
    {
        /// <summary>
        /// Текст ошибки.
        /// </summary>
        public string ErrorMessage { get; internal set; }

        /// <summary>
        /// Получает параметры.
        /// </summary>
        /// <param name="callback">Способ, которым будет информироваться о завершении операции.</param>
        /// <param name="userState">Определенный приложением объект, который отличает эту операцию от других запущенных операций.</param>
        /// <param name="synchronizeInvoke">Объект, представляющий контекст выполнения.</param>
        internal ConnectRemoteConsoleAsyncOperation(AsyncOperationCallback callback, object userState, ISynchronizeInvoke synchronizeInvoke)
            : base(callback, userState, synchronizeInvoke)
        { }

        /// <summary>
        /// Вызывается клиентом, когда вызывающий его поток обрабатывает обратный вызов <see cref="ConnectRemoteConsoleAsyncOperation"/>.
        /// </summary>
        /// <returns>Результат.</returns>
        public PollManualStartResult EndConnect()
        {
            // GetResult returns an object, which is unboxed here as PollManualStartResult. A null
            // result throws NullReferenceException, and a result of any other type throws
            // InvalidCastException.
            return (PollManualStartResult)GetResult();
        }
    }
}
