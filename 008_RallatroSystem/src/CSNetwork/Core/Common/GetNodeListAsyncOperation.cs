using System;
using System.ComponentModel;
using Rallatro.Networking;
using Rallatro.Interop;
using Rallatro.Common;

namespace Rallatro.Core
{
    /// <summary>
    /// Представляет асинхронную операцию получения списка объектов файлов конфигураций.
    /// </summary>
    public class GetNodeListAsyncOperation : AsyncOperation
    {
        /// <summary>
        /// Kept on the operation so the code that completes it can tell which node data was
        /// requested.
        /// </summary>
        internal NodeInfoFlags Flags { get; private set; }

        internal GetNodeListAsyncOperation(NodeInfoFlags flags, AsyncOperationCallback callback,
            object userState, ISynchronizeInvoke synchronizeInvoke)
            : base(callback, userState, synchronizeInvoke)
        {
            Flags = flags;
        }

        /// <summary>
        /// Возвращает список полученных объектов файлов конфигураций.
        /// </summary>
        /// <returns>Список полученных объектов файлов конфигураций.</returns>
        /// <exception cref="System.Exception">Во время выполнения асинхронной операции произошла ошибка.</exception>
        /// <exception cref="System.TimeoutException">Программа не дождалась завершения выполнения
        /// ассинхронной операции.</exception>
        public Node[] EndGetList()
        {
            // The cast expects a Node array as the stored result. Failure and timeout surface from
            // GetResult first.
            return (Node[])GetResult();
        }
    }
}
