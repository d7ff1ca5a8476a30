using System.ComponentModel;

namespace Rallatro.Logging
{
    /// <summary>
    /// Идентификатор события системного журнала.
    /// </summary>
    public enum SystemLogEventId : byte
    {
        /// <summary>
        /// Не определён.
        /// </summary>
        [Description("Не определён")]
        None = 0,

        /// <summary>
        /// Ошибки идентификации GPRS-модема.
        /// </summary>
        [Description("Ошибки идентификации GPRS-модема")]
        GprsIdentError = 1,

        /// <summary>
        /// GPRS-модем не найден на сервере.
        /// </summary>
        [Description("GPRS-модем не найден на сервере")]
        GprsModemNotFound = 2,

        /// <summary>
        /// Скорректировано время устройства.
        /// </summary>
        [Description("Скорректировано время устройства")]
        TimeCorrected = 3,

        /// <summary>
        /// Сформирован отчёт.
        /// </summary>
        [Description("Сформирован отчёт")]
        ReportPrinted = 4,

        /// <summary>
        /// Считанные коэффициенты трансформации не совпадают с настроенными.
        /// </summary>
        [Description("Считанные коэффициенты трансформации не совпадают с настроенными")]
        RatioDoesntMatch = 5,

        /// <summary>
        /// Опрос завершён с ошибкой.
        /// </summary>
        [Description("Опрос завершён с ошибкой")]
        PollError = 6,

        /// <summary>
        /// Пользователю отправлено сообщение.
        /// </summary>
        [Description("Пользователю отправлено сообщение")]
        MessageSent = 7,

        /// <summary>
        /// Открыт сеанс работы пользователя.
        /// </summary>
        [Description("Открыт сеанс работы пользователя")]
        UserSessionStarted = 8,

        /// <summary>
        /// Ошибка входа пользователя.
        /// </summary>
        [Description("Ошибка входа пользователя")]
        AuthenticationError = 9,

        /// <summary>
        /// Закрыта нештатная ситуация.
        /// </summary>
        [Description("Закрыта нештатная ситуация")]
        IncidentClosed = 10,

        /// <summary>
        /// Служба опроса не авторизована.
        /// </summary>
        [Description("Служба опроса не авторизована")]
        PollServiceNotAuthorized = 11,

        /// <summary>
        /// Старый интервал опроса.
        /// </summary>
        [Description("Старый интервал опроса")]
        OldPollInterval = 12,

        /// <summary>
        /// Изменена точка учёта.
        /// </summary>
        [Description("Изменена точка учёта")]
        EditMeasurePoint = 13,

        /// <summary>
        /// Внесены или импортированы данные.
        /// </summary>
        [Description("Внесены или импортированы данные")]
        UserDataEdit = 14,

        /// <summary>
        /// Пересчитаны данные.
        /// </summary>
        [Description("Пересчитаны данные")]
        UserDataRecalculated = 15,

        /// <summary>
        /// Синхронизация результата поверки.
        /// </summary>
        [Description("Синхронизация результата поверки")]
        CalibrationSynchronization = 16,

        /// <summary>
        /// Низкий уровень заряда батареи.
        /// </summary>
        [Description("Низкий уровень заряда батареи")]
        LowBatteryLevel = 17,

        /// <summary>
        /// Ошибка при старте автоопроса.
        /// </summary>
        [Description("Ошибка при старте автоопроса")]
        AutoPollStartError = 18
    }
}
