namespace Rallatro.Poll
{
    /// <summary>
    /// Код события службы опроса.
    /// </summary>
    public enum PollEventCode
    {
        /// <summary>
        /// Результат опроса устройства.
        /// </summary>
        PollDeviceResult = 1,

        /// <summary>
        /// Состояние нагрузки электросчётчика.
        /// </summary>
        ElectricLoadState = 2,

        /// <summary>
        /// Ошибка чтения архива.
        /// </summary>
        ArchiveError = 3,

        /// <summary>
        /// Версия устройства.
        /// </summary>
        DeviceVersion = 4,

        /// <summary>
        /// Устройство не поддерживается.
        /// </summary>
        UnsupportedDevice = 5,

        /// <summary>
        /// Ошибка идентификации GPRS-контроллера.
        /// </summary>
        GprsIdentifyError = 6,

        /// <summary>
        /// Ошибка создания порта опроса.
        /// </summary>
        PollPortCreateError = 7,

        /// <summary>
        /// Коррекция времени устройства.
        /// </summary>
        TimeCorrection = 8,

        /// <summary>
        /// Коэффициенты трансформации.
        /// </summary>
        TransformationRatio = 9,

        /// <summary>
        /// Дата и время устройства.
        /// </summary>
        DeviceDateTimeInfo = 10,

        /// <summary>
        /// Уровень заряда батареи устройства.
        /// </summary>
        DeviceBatteryLevel = 11,

        /// <summary>
        /// Состояние сухих контактов устройства.
        /// </summary>
        DeviceDryContactStatusInfo = 12,

        /// <summary>
        /// Результат команды модему.
        /// </summary>
        ModemCommand = 13,
    }
}
