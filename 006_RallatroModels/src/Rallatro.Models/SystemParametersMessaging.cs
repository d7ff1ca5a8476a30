namespace Rallatro.Models
{
    /// <summary>
    /// Параметры сервера отправки сообщений
    /// </summary>
    public class SystemParametersMessaging
    {
        /// <summary>
        /// SMTP-сервер
        /// </summary>
        public string SmtpServer { get; set; } = string.Empty;

        /// <summary>
        /// Разрешить защищенное SSL/TLS-соединение с SMTP-сервером
        /// </summary>
        public bool SmtpEnableSsl { get; set; }

        /// <summary>
        /// Порт SMTP-сервера
        /// </summary>
        public int SmtpPort { get; set; }

        /// <summary>
        /// Адрес электронной почты отправителя писем
        /// </summary>
        public string SmtpSenderAddress { get; set; } = string.Empty;

        /// <summary>
        /// Отображаемое имя отправителя писем
        /// </summary>
        public string SmtpSenderDisplayName { get; set; } = string.Empty;

        /// <summary>
        /// Имя пользователя для авторизации
        /// </summary>
        public string SmtpLogin { get; set; } = string.Empty;

        /// <summary>
        /// Пароль пользователя для авторизации
        /// </summary>
        public string SmtpPassword { get; set; }

        /// <summary>
        /// Используемый шлюз SMS-сообщений
        /// </summary>
        public SystemParametersSmsGate SmsGate { get; set; } = new SystemParametersSmsGate();

        /// <summary>
        /// Разрешить рассылку SMS-сообщений
        /// </summary>
        public bool AllowSmsNotifications { get; set; }

        /// <summary>
        /// Показывает, задан ли SMTP-сервер
        /// </summary>
        public bool IsSmtpSettingsSet => SmtpServer != null && SmtpServer.Length > 0;

        /// <summary>
        /// Настройки тематического оформления писем и SMS-сообщений
        /// </summary>
        public Customization Customization { get; set; } = new Customization();

        /// <summary>
        /// Ключ доступа к Telegram API
        /// </summary>
        public string TelegramApiKey { get; set; }

        /// <summary>
        /// Максимальное количество частей в мультипарт SMS
        /// </summary>
        public byte MaxPartCountInMultipartSms { get; set; } = 1;
    }

    /// <summary>
    /// Texts for notification messages. Names in braces are placeholders, and a suffix after a
    /// colon, as in {CalibrationDate:d}, is a format for that value.
    /// </summary>
    public class Customization
    {
        public string EquipmentCalibrationOverdue { get; set; } = "{Equipment}: поверка просрочена ({CalibrationDate:d}).{Node}";

        public string EquipmentCalibrationApproaching { get; set; } = "{Equipment}: требуется поверка до {CalibrationDate:d}.{Node}";

        public string AdmissionDeadlineOverdue { get; set; } = "Просрочен допуск в эксплуатацию для {MeasurePoint}. Дата окончания {AdmissionDate:d}.";

        public string AdmissionDeadlineApproaching { get; set; } = "Заканчивается допуск в эксплуатацию для {MeasurePoint}. Дата окончания {AdmissionDate:d}.";

        public string NodeJobAssigned { get; set; } = "Вам назначена работа {Job} на объекте учета {Node}. Предельный срок: {ScheduledEndDate:d}";

        /// <summary>
        /// NewIncident and IncidentUpdate differ only in wording, so a change to the placeholders
        /// of one usually belongs in the other too.
        /// </summary>
        public string NewIncident { get; set; } = "{EntityTitle} ({NodeAddress}): {Description} Возникла между {PeriodStart} и {PeriodEnd}";

        public string IncidentUpdate { get; set; } = "{EntityTitle} ({NodeAddress}): {Description} Повторно возникла между {PeriodStart} и {PeriodEnd}";
    }
}
