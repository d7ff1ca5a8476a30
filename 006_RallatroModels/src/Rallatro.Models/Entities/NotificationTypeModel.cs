using Rallatro.Core;
using Rallatro.Diag;

namespace Rallatro.Models
{
    /// <summary>
    /// Параметры оповещений типов
    /// </summary>
    public class NotificationTypeModel : INotificationTypeParams
    {
        /// <summary>
        /// Тип
        /// </summary>
        public NotificationType Type
        {
            get;
            set;
        }

        /// <summary>
        /// Метод отправки
        /// </summary>
        public NotificationMethod Method
        {
            get;
            set;
        }

        /// <summary>
        /// Типы нарушений
        /// </summary>
        public IncidentType[]? IncidentTypes
        {
            get;
            set;
        }

        /// <summary>
        /// ID типов работ
        /// </summary>
        public int[]? NodeJobTypes
        {
            get;
            set;
        }

        /// <summary>
        /// ID объектов учета
        /// </summary>
        public int[]? Nodes
        {
            get;
            set;
        }

        /// <summary>
        /// Sets only Type; Method keeps its default and the filter arrays stay null.
        /// </summary>
        public NotificationTypeModel(NotificationType type)
        {
            Type = type;
        }

        /// <summary>
        /// Required explicitly, because the other constructor removes the implicit parameterless
        /// one.
        /// </summary>
        public NotificationTypeModel()
        {
        }
    }
}
