using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Rallatro.Administration;
using Rallatro.Analysis;
using Rallatro.Data;
using Rallatro.Interop;
using Rallatro.Networking;
using Rallatro.Serialization;


namespace Rallatro.Communal
{
    /// <summary>
    /// Представляет асинхронную операцию получения объекта помещения.
    /// </summary>
    public class GetRoomAsyncOperation : AsyncOperation
    {
        /// <summary>
        /// Kept on the operation so the code that completes it knows which room data was requested.
        /// </summary>
        internal RoomInfoFlags Flags {
            get;
            private set;
        }

        /// <summary>
        /// The flags are stored before the operation is handed out.
        /// </summary>
        internal GetRoomAsyncOperation(RoomInfoFlags flags, AsyncOperationCallback callback,
            object userState, ISynchronizeInvoke synchronizeInvoke)
            : base(callback, userState, synchronizeInvoke)
        {
            Flags = flags;
        }

        /// <summary>
        /// Возвращает результат асинхронной операции.
        /// </summary>
        /// <returns>Объект помещения.</returns>
        /// <exception cref="System.Exception">Во время выполнения асинхронной операции произошла ошибка.</exception>
        /// <exception cref="System.TimeoutException">Программа не дождалась завершения выполнения
        /// ассинхронной операции.</exception>
        public Room EndGet()
        {
            // The cast expects a Room object as the stored result. Errors come from GetResult.
            return (Room)GetResult();
        }
    }

}
