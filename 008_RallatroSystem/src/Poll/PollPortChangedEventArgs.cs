using System;
using Rallatro.Common;

namespace Rallatro.Poll
{
    /// <summary>
    /// Содержит данные о событии <see cref="PollPortManager.PollPortChanged"/>.
    /// </summary>
    /// <seealso cref="PollPortManager.PollPortChanged"/>
    public class PollPortChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Выполненная с объектом операция.
        /// </summary>
        public EntityOperationType Operation { get; private set; }

        /// <summary>
        /// Идентификатор объекта.
        /// </summary>
        public int PollPortId { get; private set; }

        /// <summary>
        /// Объект <see cref="PollPort"/> или <c>null</c> если запись была удалена.
        /// </summary>
        public PollPort PollPort { get; private set; }

        /// <summary>
        /// PollPortId is always filled from the notification. PollPort is null for deletions, so
        /// deletion handlers can rely only on the id.
        /// </summary>
        internal PollPortChangedEventArgs(EntityOperationType operation, int pollPortId, PollPort pollPort)
        {
            this.Operation = operation;
            this.PollPortId = pollPortId;
            this.PollPort = pollPort;
        }
    }
}
