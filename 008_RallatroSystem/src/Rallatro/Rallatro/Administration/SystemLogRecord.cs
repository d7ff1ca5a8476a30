using Rallatro.Logging;
using Rallatro.Models;
using System;

namespace Rallatro.Administration
{
    /// <summary>
    /// Предоставляет информацию о записи в системном журнале.
    /// </summary>
    public class SystemLogRecord
    {
        private readonly Rallatro.Models.SystemLogRecord _model;

        /// <summary>
        /// Возвращает дату и время события.
        /// </summary>
        public DateTime DateTime
        {
            get
            {
                return _model.DateTime;
            }
        }

        /// <summary>
        /// Возвращает степень важности записи в системном журнале.
        /// </summary>
        public Importance Importance
        {
            get
            {
                return _model.Importance;
            }
        }

        /// <summary>
        /// Возвращает сообщение.
        /// </summary>
        public string Message
        {
            get
            {
                return _model.Message;
            }
        }

        /// <summary>
        /// Возвращает идентификатор типа события.
        /// </summary>
        public SystemLogEventId? EventType
        {
            // Null when the model record has no event type.
            get
            {
                return _model.EventType;
            }
        }

        /// <summary>
        /// Keeps the model without copying it. Every property reads from the model, so a null model
        /// makes the getters throw a NullReferenceException.
        /// </summary>
        public SystemLogRecord(Rallatro.Models.SystemLogRecord model)
        {
            _model = model;
        }
    }
}
