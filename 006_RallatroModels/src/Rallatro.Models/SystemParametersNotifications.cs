using System;

namespace Rallatro.Models
{
    /// <summary>
    /// Day counts before each notification is sent. JobDueDateNotifyDayCount is a byte, so it
    /// cannot exceed 255, while the other two are Int16.
    /// </summary>
    public class SystemParametersNotifications
    {
        /// <summary>
        /// Количество дней до отправки уведомления о необходимости проведения поверки
        /// </summary>
        public Int16 CalibrationNotifyDayCount { get; set; }

        /// <summary>
        /// Количество дней до отправки уведомления об истечении срока выполнения работы
        /// </summary>
        public byte JobDueDateNotifyDayCount { get; set; }

        /// <summary>
        /// Количество дней до отправки уведомления об истечении срока допуска точки измерения в эксплуатацию
        /// </summary>
        public Int16 AdmissionDateNotifyDayCount { get; set; }
    }
}
