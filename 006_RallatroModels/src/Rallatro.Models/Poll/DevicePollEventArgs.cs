using System;
using Rallatro.Core;
using Rallatro.Models.Annotations;
using System.ComponentModel.DataAnnotations;
using Rallatro.Data;
using Rallatro.Diag;

namespace Rallatro.Poll
{
    /// <summary>
    /// Аргументы события опроса устройства
    /// </summary>
    public class DevicePollEventArgs : PollEventArgs
    {
        /// <summary>
        /// Ид сессии опроса
        /// </summary>
        public int PollSessionId { get; set; }

        /// <summary>
        /// Устройство по которому произошло событие
        /// </summary>
        [EntityId]
        public int EquipmentId { get; set; }
        /// <summary>
        /// Модель устройства
        /// </summary>
        public DeviceModel Model { get; set; }
        /// <summary>
        /// Серийный номер
        /// </summary>
        [Required]
        public string SerialNumber { get; set; }
        /// <summary>
        /// Пофиддерный опрос для устройства "Экомера"
        /// </summary>
        public int[] MeasurePoints { get; set; }
    }

    /// <summary>
    /// Device poll event that carries a free-text reason why the device is not supported.
    /// </summary>
    public class UnsupportedDeviceEventArgs : DevicePollEventArgs
    {
        /// <summary>
        /// This is a public field rather than a property like the inherited members. It is null
        /// when no reason was given.
        /// </summary>
        public string Reason;
    }

    /// <summary>
    /// Произошла синхронизация времени
    /// </summary>
    public class TimeCorrectionPerformedEventArgs : DevicePollEventArgs
    {
        /// <summary>
        /// Тип синхронизации
        /// </summary>
        public TimeCorrectionType Type { get; set; }

        /// <summary>
        /// Установленное время
        /// </summary>
        public DateTime DateTime { get; set; }

        /// <summary>
        /// Если была коррекция - количество секунд коррекции хода
        /// </summary>
        public int CorrectionValue { get; set; }
    }

    /// <summary>
    /// Прочитано время устройства
    /// </summary>
    public class DeviceDateTimeReadEventArgs : DevicePollEventArgs
    {
        /// <summary>
        /// Дата-время устройства
        /// </summary>
        public DateTime DeviceDateTime { get; set; }
        /// <summary>
        /// Локальная дата-время
        /// </summary>
        public DateTime LocalDateTime { get; set; }
    }
    
    /// <summary>
    /// Device poll event that carries the battery state. Level is Required, so validation rejects a
    /// null BatteryInfo. IsBatteryLow on Level also treats a voltage at or below LowLevel as low,
    /// not just IsCritical.
    /// </summary>
    public class BatteryLevelEventArgs : DevicePollEventArgs
    {
        /// <summary>
        /// Уровень батареи
        /// </summary>
        [Required]
        public BatteryInfo Level { get; set; }
    }

    /// <summary>
    /// Прочитана версия устройства
    /// </summary>
    public class DeviceVersionReadEventArgs : DevicePollEventArgs
    {
        /// <summary>
        /// Версия ПО устройства
        /// </summary>
        public string FirmwareVersion { get; set; }
        /// <summary>
        /// Версия аппаратуры
        /// </summary>
        public string HardwareVersion { get; set; }
    }
    /// <summary>
    /// Считаны коэффициенты трансформации
    /// </summary>
    public class TransformationRatioReadEventArgs : DevicePollEventArgs
    {
        /// <summary>
        /// Коэффициент трансформации напряжения
        /// </summary>
        public float VoltageRatio;
        /// <summary>
        /// Коэффициент трансформации тока
        /// </summary>
        public float CurrentRatio;
    }
    /// <summary>
    /// Прочитан режим работы
    /// </summary>
    public class OperationModeReadEventArgs : DevicePollEventArgs
    {
        /// <summary>
        /// Уставка начала режима нагрева
        /// </summary>
        public int HeatLeadIn;
        /// <summary>
        /// Режим работы
        /// </summary>
        public OperationMode Mode;
    }
    /// <summary>
    /// Прочитана отчетная дата и час
    /// </summary>
    public class ReportingDayHourReadEventArgs : DevicePollEventArgs
    {
        /// <summary>
        /// Отчетный день
        /// </summary>
        public int? ReportingDay;
        /// <summary>
        /// Отчетный час
        /// </summary>
        public int? ReportingHour;
    }
}
