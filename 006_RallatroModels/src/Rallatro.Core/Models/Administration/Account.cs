using Rallatro.Administration;
using Rallatro.Core;
using Rallatro.Models.Annotations;
using System;
using System.ComponentModel.DataAnnotations;

namespace Rallatro.Models
{
    /// <summary>
    /// Учетная запись
    /// </summary>
    [DocIgnore]
    public class Account : PublicAccount, ITrustee, IUniqueObject
    {
        /// <summary>
        /// Логин.
        /// </summary>
        [Required(AllowEmptyStrings = false)]
        public string Login { get; set; }
        /// <summary>
        /// Мобильный телефон.
        /// </summary>
        public string MobilePhone { get; set; } = string.Empty;
        /// <summary>
        /// Электронная почта.
        /// </summary>
        public string EMail { get; set; } = string.Empty;
        /// <summary>
        /// Электронная почта для оповещения по смс, которое отправляется на почтовый сервер.
        /// </summary>
        public string SmsEMail { get; set; } = string.Empty;
        /// <summary>
        /// Признак отключенной учетной записи
        /// </summary>
        public bool IsDisabled { get; set; }
        /// <summary>
        /// Запрет изменения пароля
        /// </summary>
        public bool DisablePasswordChange { get; set; }
        /// <summary>
        /// Администратор
        /// </summary>
        public bool IsAdmin { get; set; }
        /// <summary>
        /// Способ аутентификации
        /// </summary>
        public AccountAuthenticationMode AuthenticationModes { get; set; } = AccountAuthenticationMode.Basic;
        /// <summary>
        /// Режим доступа к точкам учета
        /// </summary>
        public MeasurePointCheckAccessMode MeasurePointCheckAccessMode { get; set; }
        /// <summary>
        /// Таймаут сессии
        /// </summary>
        public int SessionTimeout { get; set; }
        /// <summary>
        /// Количество сессий
        /// </summary>
        [Obsolete("Количество сессий больше не обрабатывается. Свойство оставлено только для того чтобы не переписывать хранимые процедуры и не менять структуру БД.")]
        public byte MaxSessionCount { get; set; }
        /// <summary>
        /// Отправлять смс с помощью модема
        /// </summary>
        public bool SendSmsViaModem { get; set; }
        /// <summary>
        /// Начало времени оповещения
        /// </summary>
        public Int16 NotifyStartTime { get; set; }
        /// <summary>
        /// Окончание времени оповещения
        /// </summary>
        public Int16 NotifyEndTime { get; set; }
        /// <summary>
        /// Брать интервал отправки для почты как для СМС
        /// </summary>
        public bool UseSendIntervalForEmail { get; set; }
        /// <summary>
        /// Доступ ко всем отчетам.
        /// </summary>
        public bool AllowAllReports { get; set; }
        /// <summary>
        /// Доступ ко всем диаграммам.
        /// </summary>
        public bool AllowAllDiagrams { get; set; }
        /// <summary>
        /// Доступ ко всем узлам учета.
        /// </summary>
        public bool AllowAllNodes { get; set; }
        /// <summary>
        /// Доступ ко всем панелям (дашбордам).
        /// </summary>
        public bool AllowAllDashboards { get; set; }
        /// <summary>
        /// Доступные отчетные системы (битовое поле)
        /// </summary>
        public SystemType AllowedSystems { get; set; }
        /// <summary>
        /// Дата истечения
        /// </summary>
        public DateTime? ExpirationDate { get; set; }
        /// <summary>
        /// Дата начала сбора данных
        /// </summary>
        public DateTime? DataStartDate { get; set; }
        /// <summary>
        /// Разрешить вход только по определенным IP-адресам
        /// </summary>
        public bool IpAddressListMode { get; set; }
        /// <summary>
        /// Вход только в кабинете арендатора
        /// </summary>
        public bool TenantOfficeOnly { get; set; }
        /// <summary>
        /// Стартовая страница после входа в систему
        /// </summary>
        public StartPage StartPage { get; set; }
        /// <summary>
        /// Список диапазонов IP-адресов
        /// </summary>
        public AccountIpAddress[] IpList { get; set; }
        /// <summary>
        /// Дата установки текущего пароля пользователя системы.
        /// </summary>
        public DateTimeOffset PasswordSetDate { get; set; }
        /// <summary>
        /// Дата отключения учетной записи.
        /// </summary>
        public DateTimeOffset? DisablingDate { get; set; }
        /// <summary>
        /// Дата выполнения последнего входа в систему.
        /// </summary>
        public DateTime? LastLoginDate { get; set; }
        /// <summary>
        /// Режим формы печати отчетов
        /// </summary>
        public ReportPrintCenterMode ReportCenterFormMode { get; set; }
        /// <summary>
        /// Windows sid аккаунта
        /// </summary>
        public string WindowsSid { get; set; }
        /// <summary>
        /// Вход запрещен
        /// </summary>
        public bool LoginNotAllowed { get; set; }
        /// <summary>
        /// Версия токена
        /// </summary>
        public int TokenVersion { get; set; }
        /// <summary>
        /// Срок действия пароля не ограничен
        /// </summary>
        public bool PasswordDoesNotExpire { get; set; }
        /// <summary>
        /// Количество неудачных попыток авторизации.
        /// </summary>
        public byte FailedLoginCount { get; set; }
        /// <summary>
        /// Дата выполнения последней попытки входа в систему.
        /// </summary>
        public DateTimeOffset? LastLoginTryDate { get; set; }
        /// <summary>
        /// Вход запрещен до указанной даты
        /// </summary>
        public DateTimeOffset? LoginNotAllowedUntil { get; set; }
        /// <summary>
        /// Параметры оповещения о состоянии ПУ КУ и УУ
        /// </summary>
        public AccountStateParameters StateParametrs { get; set; }
        /// <summary>
        /// Требуется смена пароля аккаунта при следующем входе.
        /// </summary>
        /// <remarks>При установке запрета на продление срока действия пароля не действует</remarks>
        public bool ForceChangePassword { get; set; }
        /// <summary>
        /// Тип генератора разовых паролей.
        /// </summary>
        public OneTimePasswordType OneTimePasswordType { get; set; }
        /// <summary>
        /// Отправлять разовый пароль
        /// </summary>
        public bool SendOneTimePassword { get; set; }


        /// <summary>
        /// Formats the account as the display name followed by the login in brackets. For example,
        /// DisplayName "Operator" and Login "op1" give "Operator (op1)". String concatenation
        /// treats a null part as empty, so a missing DisplayName gives " (op1)" and a missing Login
        /// gives "Operator ()"; the method never throws on null.
        /// </summary>
        public override string ToString()
        {
            // The Required attributes on Login and DisplayName are applied only when validation
            // runs, not here, so both can still be null at this point.
            return DisplayName + " (" + Login + ")";
        }
    }
}
