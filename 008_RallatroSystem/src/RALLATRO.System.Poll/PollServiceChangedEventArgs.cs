using System;
using Rallatro.Common;

namespace Rallatro.Poll
{
    /// <summary>
    /// Аргументы события изменения свойств сервиса.
    /// </summary>
    public class PollServiceChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Вид операции с объектом.
        /// </summary>
        public EntityOperationType Operation { get; private set; }

        /// <summary>
        /// ID изменившегося объекта.
        /// </summary>
        public int PollServiceId { get; private set; }

        /// <summary>
        /// Сервис опроса.
        /// </summary>
        public PollService PollService { get; private set; }

        /// <summary>
        /// Создаёт новый экземпляр класса.
        /// </summary>
        /// <param name="operation">Вид операции с объектом.</param>
        /// <param name="pollServiceId">ID изменившегося объекта.</param>
        /// <param name="pollService">Сервис опроса.</param>
        internal PollServiceChangedEventArgs(EntityOperationType operation, int pollServiceId, PollService pollService)
        {
            // All three values are set once by the internal constructor. The ID and the service
            // object come from the caller unchanged.
            Operation = operation;
            PollServiceId = pollServiceId;
            PollService = pollService;
        }
    }
}
