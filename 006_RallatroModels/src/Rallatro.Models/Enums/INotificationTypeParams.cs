using Rallatro.Core;
using Rallatro.Diag;

namespace Rallatro.Models
{
    /// <summary>
    /// Параметры оповещений одного типа.
    /// </summary>
    public interface INotificationTypeParams
    {
        /// <summary>
        /// Тип оповещения.
        /// </summary>
        NotificationType Type { get; set; }

        /// <summary>
        /// Метод отправки.
        /// </summary>
        NotificationMethod Method { get; set; }

        /// <summary>
        /// Типы нарушений.
        /// </summary>
        IncidentType[]? IncidentTypes { get; set; }

        /// <summary>
        /// ID типов работ.
        /// </summary>
        int[]? NodeJobTypes { get; set; }

        /// <summary>
        /// ID объектов учёта.
        /// </summary>
        int[]? Nodes { get; set; }
    }
}
