using System;

namespace Rallatro.Models
{
    /// <summary>
    /// Параметры обслуживания базы данных
    /// </summary>
    public class SystemParametersDatabaseMaintenance
    {
        /// <summary>
        /// Срок хранения журнала опроса (в днях)
        /// </summary>
        public Int16 PollLogStorageTime { get; set; }
        /// <summary>
        /// Срок хранения системного журнала (в днях)
        /// </summary>
        public Int16 SystemLogStorageTime { get; set; }
        /// <summary>
        /// Срок хранения журнала сессий пользователей (в днях)
        /// </summary>
        public Int16 UserSessionLogStorageTime { get; set; }
        /// <summary>
        /// Срок хранения журнала действий пользователей (в днях)
        /// </summary>
        public Int16 AccountLogStorageTime { get; set; }
        /// <summary>
        /// Срок хранения журнала исходящих электронных сообщений (в днях)
        /// </summary>
        public Int16 EmailLogStorageTime { get; set; }
        /// <summary>
        /// Срок хранения информации о сессиях с GSM-модемом (в днях)
        /// </summary>
        public Int16 StorageTimeGprsSessions { get; set; }
        /// <summary>
        /// Срок хранения расчетных данных
        /// </summary>
        public SystemParametersStorageDataTime ConsumptionData { get; set; }
        /// <summary>
        /// Срок хранения итоговых данных
        /// </summary>
        public SystemParametersStorageDataTime TotalsData { get; set; }
        /// <summary>
        /// Срок хранения информации об изменениях в приборах учета (в месяцах)
        /// </summary>
        public byte StorageTimeDeviceConfig { get; set; }
        /// <summary>
        /// Срок хранения журнала событий приборов учета (в месяцах)
        /// </summary>
        public byte StorageTimeDeviceEvent { get; set; }
        /// <summary>
        /// Срок хранения записей о наличии электропитания приборов учета (количество месяцев)
        /// </summary>
        public byte StorageTimePowerData { get; set; }
        /// <summary>
        /// Срок хранения подготовленных отчетов (в месяцах)
        /// </summary>
        public byte StorageTimePreparedReports { get; set; }
        /// <summary>
        /// Срок хранения инцидентов (в месяцах)
        /// </summary>
        public byte StorageTimeIncidents { get; set; }
        /// <summary>
        /// Срок хранения истории состава объектов учёта (в месяцах)
        /// </summary>
        public byte StorageTimeNodeEquipmentHistory { get; set; }
        /// <summary>
        /// Срок хранения уведомлений об инцидентах (в днях)
        /// </summary>
        public byte StorageTimeNotifications { get; set; }
    }
}
