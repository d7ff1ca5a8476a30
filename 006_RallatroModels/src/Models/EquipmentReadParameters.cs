using Rallatro.Models.Annotations;
using Rallatro.Poll;
using System;

namespace Rallatro.Models
{
    /// <summary>
    /// Every value is nullable, so an unread value stays distinct from a real zero or false.
    /// Consumers must check for null before using any of them.
    /// </summary>
    [DocIgnore]
    public class EquipmentReadParameters
    {
        /// <summary>
        /// Версия аппаратной части прибора учета
        /// </summary>
        public string HardwareVersion { get; set; }
        /// <summary>
        /// Версия прошивки прибора
        /// </summary>
        public string FirmwareVersion { get; set; }
        /// <summary>
        /// Расхождение часов в секундах
        /// </summary>
        public int? TimeDifference { get; set; }
        /// <summary>
        /// Уровень напряжения на встроенном аккумуляторе (В)
        /// </summary>
        public float? BatteryLevel { get; set; }
        /// <summary>
        /// Состояние управления нагрузкой
        /// </summary>
        public ElectricLoadControl? ElectricLoadState { get; set; }
        /// <summary>
        /// Дата последней коррекции часов
        /// </summary>
        public DateTime? LastClockCorrectionDate { get; set; }
        /// <summary>
        /// Батарея разряжена
        /// </summary>
        public bool? BatteryLow { get; set; }
        /// <summary>
        /// Дата и время чтения конфигурационной базы
        /// </summary>
        public DateTime? ConfigDbReadDate { get; set; }
    }
}
