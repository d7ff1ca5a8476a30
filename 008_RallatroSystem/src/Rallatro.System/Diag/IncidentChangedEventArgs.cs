using System;
using Rallatro.Common;

namespace Rallatro.Diag
{
    /// <summary>
    /// Результат события, возникающего при выполнении изменений на сервере
    /// в отношении инцидентов диагностики.
    /// </summary>
    public class IncidentChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Получает тип последней операции, выполненной для инцидента.
        /// </summary>
        public EntityOperationType Operation { get; private set; }

        /// <summary>
        /// Получает идентификатор инцидента, который вызвал данное событие.
        /// </summary>
        public int IncidentId { get; private set; }

        /// <summary>
        /// Получает инцидент, который вызвал данное событие. Если тип события
        /// <see cref="EntityOperationType.Delete"/>, то возвращается null.
        /// </summary>
        public Incident Incident { get; private set; }

        /// <summary>
        /// Incident is expected to be null for deletions. IncidentId still identifies the removed
        /// incident.
        /// </summary>
        internal IncidentChangedEventArgs(EntityOperationType operation, int incidentId, Incident incident)
        {
            Operation = operation;
            this.Incident = incident;
            IncidentId = incidentId;
        }
    }
}
