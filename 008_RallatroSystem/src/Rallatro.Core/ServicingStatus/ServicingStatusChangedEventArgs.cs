using System;
using Rallatro.Core.ServicingStatus;
using Rallatro.Common;

namespace Rallatro.Core.ServicingStatus
{
    public class ServicingStatusChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Возвращает тип операции, вызвавшей событие (создание, редактирование или удаление записи)
        /// </summary>
        public EntityOperationType Operation { get; private set; }

        /// <summary>
        /// Возвращает идентификатор режима обслуживания
        /// </summary>
        public int ServicingStatusId { get; private set; }

        /// <summary>
        /// Возвращает созданный или отредактированный режим обслуживания (при удалении — null)
        /// </summary>
        public ServicingStatus ServicingStatus { get; private set; }

        /// <summary>
        /// The id comes from the change notification and is set for every operation. For deletions
        /// servicingStatus is null, so the id is the only reference to the removed record.
        /// </summary>
        internal ServicingStatusChangedEventArgs(EntityOperationType operation, int serviceCompanyId,
            ServicingStatus servicingStatus)
        {
            Operation = operation;
            ServicingStatusId = serviceCompanyId;
            ServicingStatus = servicingStatus;
        }
    }
}
