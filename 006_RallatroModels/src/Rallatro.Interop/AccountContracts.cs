using System;
using System.Collections.Generic;
using Rallatro.Models;
using Rallatro.Models.Annotations;
using Rallatro.Core;
using Rallatro.Core.Reporting;
using Rallatro.Data;
using Rallatro.Diag;
using Rallatro.Activation;
using Rallatro.Administration;
using System.ComponentModel.DataAnnotations;
using Account = Rallatro.Models.Account;
using AccountGroup = Rallatro.Models.AccountGroup;
using BalanceGroup = Rallatro.Models.BalanceGroup;
using MeasurePoint = Rallatro.Models.MeasurePoint;
using Node = Rallatro.Models.Node;
using SystemParameters = Rallatro.Models.SystemParameters;

namespace Rallatro.Interop
{
    /// <summary>
    /// Информация о запросе на создание/редактирование групп пользователей
    /// </summary>
    public class AccountGroupEditRequestParameters
    {
        /// <summary>
        /// Группа пользователей
        /// </summary>
        public AccountGroup Group { get; set; }

        /// <summary>
        /// Назначения группы пользователей
        /// </summary>
        public int[] Members { get; set; }

        /// <summary>
        /// Разрешения на права хозяина для контрагента
        /// </summary>
        public PermissionInfoExObject[] Permissions { get; set; }

        /// <summary>
        /// Узлы и точки учета, разрешенные для контрагента
        /// </summary>
        public TrusteeAllowedEntities AllowedEntities { get; set; }
    }

    /// <summary>
    /// Информация о получении группы пользователей
    /// </summary>
    public class GetAccountGroupResponseParameters
    {
        /// <summary>
        /// Группа пользователей
        /// </summary>
        public AccountGroup AccountGroup { get; set; }

        /// <summary>
        /// Разрешения на права хозяина для контрагента
        /// </summary>
        public PermissionInfoExObject[] Permissions { get; set; }

        /// <summary>
        /// Узлы и точки учета, разрешенные для контрагента
        /// </summary>
        public TrusteeAllowedEntities AllowedEntities { get; set; }

        /// <summary>
        /// Объекты, объединенные в группу
        /// </summary>
        public AccountGroupMembers Members { get; set; }
    }

    /// <summary>
    /// Аккаунты и группы, объединенные в группу пользователей
    /// </summary>
    public class AccountGroupMembers
    {
        /// <summary>
        /// Аккаунты учетной записи
        /// </summary>
        public PublicAccount[] Accounts;

        /// <summary>
        /// Группы пользователей, к которым относится данная структура
        /// </summary>
        public AccountGroupMembership[] AccountGroupMembership;
    }
    
    /// <summary>
    /// Информация о запросе на получение списка объединенных групп пользователей
    /// </summary>
    public class GetAccountGroupListResponseParameters
    {
        /// <summary>
        /// Список групп пользователей
        /// </summary>
        public AccountGroup[] AccountGroups { get; set; }

        /// <summary>
        /// Аккаунты учетной записи пользователя
        /// </summary>
        public AccountGroupMembers Members { get; set; }
    }

    /// <summary>
    /// Запрос на получение аккаунтов за период
    /// </summary>
    public class AccountLogGetRequestParameters
    {
        /// <summary>
        /// Идентификаторы учетных записей, журнал которых требуется получить
        /// </summary>
        public int[] AccountList;
        /// <summary>
        /// Начало периода
        /// </summary>
        public DateTime StartDate;
        /// <summary>
        /// Конец периода
        /// </summary>
        public DateTime EndDate;
    }

    /// <summary>
    /// Добавление записи в журнал
    /// </summary>
    public class AccountLogInsertRequestParameters
    {
        /// <summary>
        /// Важность события
        /// </summary>
        public Importance Importance;
        /// <summary>
        /// Сообщение
        /// </summary>
        public string Message;
    }

    /// <summary>
    /// Сводный аналитический ответ для журнала действий пользователей
    /// </summary>
    public class AccountLogSummaryResponse
    {
        /// <summary>
        /// Список всех встреченных в статистике приложений, отсортированных в порядке обнаружения
        /// </summary>
        public string[] Applications { get; set; }

        /// <summary>
        /// Список аккаунтов с информацией об их действиях
        /// </summary>
        public AccountLogUserSummary[] Accounts { get; set; }
    }

    /// <summary>
    /// Информация о действиях пользователя по всем приложениям
    /// </summary>
    public class AccountLogUserSummary
    {
        /// <summary>
        /// Identifier of the account this row summarises. TotalCount is stored on its own and is
        /// not recomputed from Applications, so nothing here forces it to equal the sum of their
        /// Operations.
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Login is kept separately from DisplayName, so either can be shown without deriving one
        /// from the other.
        /// </summary>
        public string Login { get; set; }

        /// <summary>
        /// Отображаемое имя пользователя
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Общее количество операций, выполняемых пользователем
        /// </summary>
        public long TotalCount { get; set; }

        /// <summary>
        /// Действия пользователя по всем приложениям
        /// </summary>
        public ApplicationActivity[] Applications { get; set; }
    }

    /// <summary>
    /// Информация об операциях в приложении
    /// </summary>
    public class ApplicationActivity
    {
        /// <summary>
        /// Название приложения
        /// </summary>
        public string Application { get; set; }

        /// <summary>
        /// Количество операций
        /// </summary>
        public long Operations { get; set; }
    }

    /// <summary>
    /// Ответ на запрос о параметрах оповещения
    /// </summary>
    public class AccountNotificationSettingsResponseParameters
    {
        /// <summary>
        /// Параметры оповещения
        /// </summary>
        public NotificationTypeModel[] NotificationParameters { get; set; }

        /// <summary>
        /// Перечень узлов объекта мониторинга
        /// </summary>
        public Node[] Nodes { get; set; }
    }

    /// <summary>
    /// Информация о запросе на создание/редактирование Технологической учетной записи пользователя
    /// </summary>
    public class AccountEditRequestParameters
    {
        /// <summary>
        /// Технологическая учетная запись
        /// </summary>
        [Required]
        public Account Account { get; set; }

        /// <summary>
        /// Пароль
        /// </summary>
        public string Password;
        
        /// <summary>
        /// Перечень идентификаторов групп узлов объекта мониторинга, к которым может получить доступ данный пользователь. Пустой массив - без ограничений.
        /// </summary>
        public int[] NodeGroups;

        /// <summary>
        /// Разрешения на права аккаунта
        /// </summary>
        public PermissionInfoExObject[] Permissions { get; set; }

        /// <summary>
        /// Узлы и точки учета. разрешенные для аккаунта
        /// </summary>
        public TrusteeAllowedEntities AllowedEntities { get; set; }

        /// <summary>
        /// Идентификаторы доверенных узлов по датчикам помещений для аккаунта.
        /// </summary>
        public int[] RoomList { get; set; }

        /// <summary>
        /// Идентификаторы всех групп, к которым аккаунт относится напрямую и косвенно (через иные группы)
        /// </summary>
        public int[] Groups { get; set; } = Array.Empty<int>();

        /// <summary>
        /// Перечень IP-адресов, разрешенных для аккаунта
        /// </summary>
        public string[] IpAddressList = new string[0];

        /// <summary>
        /// Параметры оповещения аккаунта
        /// </summary>
        public NotificationTypeModel[] NotificationParameters;
    }

    /// <summary>
    /// Запрос на редактирование пароля пользователя
    /// </summary>
    public class ChangePasswordRequestParameters : AuthenticateRequestParameters
    {
        /// <summary>
        /// Логин
        /// </summary>
        [Required(AllowEmptyStrings = false)]
        public string Login { get; set; }

        /// <summary>
        /// Текущий пароль
        /// </summary>
        [Required(AllowEmptyStrings = false)]
        public string CurrentPassword { get; set; }

        /// <summary>
        /// Новый пароль
        /// </summary>
        [Required(AllowEmptyStrings = false)]
        public string NewPassword { get; set; }
    }

    /// <summary>
    /// Запрос на установку пароля другого пользователя
    /// </summary>
    public class SetAccountPasswordRequestParameters
    {
        /// <summary>
        /// Новый пароль
        /// </summary>
        [Required(AllowEmptyStrings = false)]
        public string NewPassword { get; set; }
    }

    /// <summary>
    /// Информация о получении Учетной записи пользователя
    /// </summary>
    public class AccountGetResponseParameters
    {
        /// <summary>
        /// Технологическая учетная запись
        /// </summary>
        public Account Account { get; set; }
        /// <summary>
        /// Разрешения на права аккаунта
        /// </summary>
        public PermissionInfoExObject[] Permissions { get; set; }

        /// <summary>
        /// Специальные права, определяющие доступность Веб-ресурса для пользователя. Наследованы от групп
        /// </summary>
        public PermissionInfoExObject[] InheritedPermissions { get; set; }

        /// <summary>
        /// Принадлежность данной учетной записи к группам учетных записей
        /// </summary>
        public AccountGroupMembership[] AccountGroupMembership { get; set; }

        /// <summary>
        /// Узлы и точки учета. разрешенные для аккаунта
        /// </summary>
        public TrusteeAllowedEntities AllowedEntities { get; set; }

        /// <summary>
        /// Доверенные помещения для аккаунта
        /// </summary>
        public int[] AllowedRooms { get; set; }

        /// <summary>
        /// Перечень IP-адресов, разрешенных для аккаунта
        /// </summary>
        public AccountIpAddress[] IpAddressList { get; set; }

        /// <summary>
        /// Параметры оповещения
        /// </summary>
        public NotificationTypeModel[] NotificationParameters { get; set; }
    }

    /// <summary>
    /// Параметры оповещения собственной учетной записи
    /// </summary>
    public class EditOwnNotificationSettingsRequestParameters
    {
        /// <summary>
        /// Параметры оповещения
        /// </summary>
        public NotificationTypeModel[] NotificationParameters;
    }

    /// <summary>
    /// Параметры активации персональной лицензии
    /// </summary>
    public class ActivatePersonalRequest
    {
        /// <summary>
        /// e-Mail для связи
        /// </summary>
        [Required]
        public string Email { get; set; } = string.Empty;

        /// <summary>
        /// Заказчик, на которого оформляется лицензия
        /// </summary>
        [Required]
        public string Customer { get; set; } = string.Empty;

        /// <summary>
        /// Сфера деятельности
        /// </summary>
        public ActivityField ActivityField { get; set; }

        /// <summary>
        /// Федеральный округ
        /// </summary>
        public Region Region { get; set; }
    }

    /// <summary>
    /// Вход в систему
    /// </summary>
    public class CurrentLoginInfo
    {
        /// <summary>
        /// Account of the current login. Permissions and groups travel as separate members rather
        /// than being read from the account, so each must be filled on its own.
        /// </summary>
        public Account Account { get; set; }
        /// <summary>
        /// Перечень текущих разрешений учетной записи
        /// </summary>
        public String[] Permissions { get; set; }
        /// <summary>
        /// Группы пользователей, к которым относится данная учетная запись
        /// </summary>
        public ICollection<AccountGroup> AccountGroups { get; set; }
    }

    /// <summary>
    /// Response that pairs an identifier with the device error diagnostic codes. Id carries the
    /// same EntityId marker that DevicePollEventArgs puts on EquipmentId.
    /// </summary>
    public class DeviceErrorDiagCodesResponse
    {
        [EntityId]
        public int Id { get; set; }

        public HardwareErrorDiagCodes Codes { get; set; }
    }

    /// <summary>
    /// Запрос на создание/редактирование клиентского приложения
    /// </summary>
    public class EditClientApplicationRequest
    {
        /// <summary>
        /// Наименование клиентского приложения
        /// </summary>
        [Required]
        public string Title { get; set; } = string.Empty;
        /// <summary>
        /// Адрес перенаправления пользователя после момента авторизации
        /// </summary>
        [Required]
        public string RedirectUri { get; set; } = string.Empty;
        /// <summary>
        /// Обновить секрет клиентского приложения
        /// </summary>
        public bool GenerateSecret { get; set; }
    }

    /// <summary>
    /// Запрос повышения полномочий
    /// </summary>
    public class ElevatePermissionsRequestParameters
    {
        /// <summary>
        /// RequiredAttribute keeps AllowEmptyStrings at false by default. Validation therefore
        /// rejects null, empty and whitespace-only passwords.
        /// </summary>
        [Required]
        public string Password { get; set; }
        /// <summary>
        /// This is the only constructor, so the type has no parameterless one. A deserializer has
        /// to bind through this constructor, matching the parameter name to the Password property.
        /// </summary>
        public ElevatePermissionsRequestParameters(string password)
        {
            Password = password;
        }
    }

    /// <summary>
    /// Параметры персонализации
    /// </summary>
    public class GetPersonalizationResponseParameters
    {
        /// <summary>
        /// Заголовок сайта
        /// </summary>
        [Required]
        public string SiteTitle { get; set; } = "Веб-интерфейс ЛЭРС УЧЁТ";

        /// <summary>
        /// Строка описания
        /// </summary>
        [Required]
        public string SiteDescription { get; set; } = "Веб-интерфейс ЛЭРС УЧЁТ";

        /// <summary>
        /// Путь ведущий к логотипу
        /// </summary>
        [Required]
        public string LogoUri { get; set; } = "/assets/img/rallatro-brand.svg";

        /// <summary>
        /// Путь ведущий к логотипу авторизации
        /// </summary>
        [Required]
        public string LoginLogoUri { get; set; } = "/assets/img/rallatro-text-logo.svg";

        /// <summary>
        /// Контакты администратора для обращения по поводу подготовки отчётов и отображения данных
        /// </summary>
        [Required]
        public string AdminContacts { get; set; } = string.Empty;

        /// <summary>
        /// Включить возможность входа на сайт по доменной учетной записи Windows
        /// </summary>
        public bool DomainLoginEnabled { get; set; }
    }

    /// <summary>
    /// Информация о файле журнала
    /// </summary>
    public class LogFileInfo
    {
        /// <summary>
        /// Имя файла журнала
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Размер файла журнала
        /// </summary>
        public long Size { get; set; }

        /// <summary>
        /// Дата последней модификации
        /// </summary>
        public DateTime Modified { get; set; }
    }

    /// <summary>
    /// Patch that carries only the one-time password type of an account. Every other account field
    /// is outside this request and is left unchanged when it is applied.
    /// </summary>
    public class PatchAccountRequest
    {
        /// <summary>
        /// This is the only patchable field. A new field must be added to both FromAccount and
        /// Apply, or it is silently dropped in the round trip.
        /// </summary>
        public OneTimePasswordType OneTimePasswordType { get; set; }

        /// <summary>
        /// Copies the patchable part of an existing account, for example to prefill an edit form. A
        /// null account throws NullReferenceException.
        /// </summary>
        public static PatchAccountRequest FromAccount(Account account)
        {
            return new PatchAccountRequest
            {
                OneTimePasswordType = account.OneTimePasswordType
            };
        }

        /// <summary>
        /// Writes the value onto the given account in place and modifies no other property. A null
        /// account throws NullReferenceException.
        /// </summary>
        public void Apply(Account account)
        {
            account.OneTimePasswordType = this.OneTimePasswordType;
        }
    }

    /// <summary>
    /// Файлы пользовательской персонализации
    /// </summary>
    public class PersonalizationFilesContainer
    {
        /// <summary>
        /// Логотип
        /// </summary>
        public UploadFile Logo { get; set; }

        /// <summary>
        /// Логотип страницы авторизации
        /// </summary>
        public UploadFile LoginLogo { get; set; }
    }

    /// <summary>
    /// https://developer.mozilla.org/en-US/docs/Web/Manifest
    /// </summary>
    public class PWAManifest
    {
        /// <summary>
        /// Полное имя приложения
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("name")]
        public string Name { get; set; } = "web-frontend";

        /// <summary>
        /// Короткое имя приложения
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("short_name")]
        public string ShortName { get; set; } = "web-frontend";

        /// <summary>
        /// Описание приложения
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("description")]
        public string Description { get; set; }

        /// <summary>
        /// Цвет фона отображения
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("background_color")]
        public string BackgroundColor => "#fafafa";

        /// <summary>
        /// Режим отображения приложения
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("display")]
        public string Display => "standalone";

        /// <summary>
        /// Область применения
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("scope")]
        public string Scope => "/";

        /// <summary>
        /// Ссылка начала под который устанавливается приложения
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("start_url")]
        public string StartUrl => "/";

        /// <summary>
        /// Иконки приложения
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("icons")]
        public IEnumerable<PWAManifestIcon> Icons = Array.Empty<PWAManifestIcon>();
    }

    /// <summary>
    /// Иконка приложения
    /// </summary>
    public class PWAManifestIcon
    {
        /// <summary>
        /// The caller must supply the source and the MIME type. Sizes and purpose are fixed values
        /// and cannot be set per icon.
        /// </summary>
        public PWAManifestIcon(string source, string type)
        {
            Source = source;
            Type = type;
        }

        /// <summary>
        /// JSON names on this type follow the web app manifest member names. Renaming them makes
        /// browsers ignore the member.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("src")]
        public string Source { get; set; }

        /// <summary>
        /// Always "any", which declares the icon usable at every size. This suits a scalable image
        /// rather than a fixed-size bitmap.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("sizes")]
        public string Sizes => "any";

        /// <summary>
        /// MIME type of the icon file, for example "image/svg+xml" for a vector logo.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("type")]
        public string Type { get; set; }

        /// <summary>
        /// Always "maskable any". The space-separated list offers the same icon both as a maskable
        /// icon and as a regular one.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("purpose")]
        public string Purpose => "maskable any";
    }

    /// <summary>
    /// Дополнительные параметры системы
    /// </summary>
    /// <remarks>Параметры-флаги обозначены как NULL</remarks>
    public class SystemParametersAdvanced
    {
        /// <summary>
        /// Считать часы БД отчетными при расчете данных
        /// </summary>
        public bool? CalcConsiderReportingHour { get; set; }
        /// <summary>
        /// Использовать Сырой сигнал напряжения при работе в режиме ИЗМЕРЕНИЕ для алгоритма A
        /// </summary>
        public bool? DiagUseRawVoltageInOperatingMode { get; set; }
        /// <summary>
        /// Максимально допустимое различие электрических сигналов по каналам в режиме ИЗМЕРЕНИЕ
        /// </summary>
        public double? DiagOperatingModeEpsilon { get; set; }
        /// <summary>
        /// Максимально допустимое различие электрических сигналов по фазам в режиме ЗАМЕРЗАНИЕ
        /// </summary>
        public double? DiagDayConsumptionModeEpsilon { get; set; }
        /// <summary>
        /// учитывать тип данных при сопоставлении событий при диагностике
        /// </summary>
        public bool? IncidentDistinctByDataType { get; set; }
        /// <summary>
        /// Задержка между оповещениями об аномалиях
        /// </summary>
        public int? NotificationsMinCurrentsIncidentPopupTimeout { get; set; }
        /// <summary>
        /// Валидировать лицензию при работе с ПО Системный радиопрофиль УЗ
        /// </summary>
        public bool? PollValidateScmProfileAccess { get; set; }
        /// <summary>
        /// Принудительно менять тип записи на "Финальное" для получаемых итоговых данных
        /// </summary>
        public bool? PollForceMarkTotalTypes { get; set; }
        /// <summary>
        /// Записывать в лог рабочее окно опроса
        /// </summary>
        public bool? PollLogDeviceMeasurePoints { get; set; }
        /// <summary>
        /// Требовать строгого соблюдения отсоединения GPRS шлюза
        /// </summary>
        public bool? PollStrictGprsDisconnect { get; set; }
        /// <summary>
        /// Предлагать подсказки о причине занятого порта
        /// </summary>
        public bool? PollSuggestBusyPortHints { get; set; }
        /// <summary>
        /// Минимальный уровень для события устройства при рассчете итогов по устройству
        /// </summary>
        public DeviceEventImportance? ReportingMinDeviceEventImportance { get; set; }
        /// <summary>
        /// Система выполнения задания по составлению Отчетов
        /// </summary>
        public ReportingEngine? ReportingEngine { get; set; }
        /// <summary>
        /// Используются ли коды многофакторной авторизации
        /// </summary>
        public bool? EnableMultiFactor { get; set; }
    }

    /// <summary>
    /// Данные группы настроек системы содержащей контейнер системных параметров
    /// необходимый для получения или сохранения параметров системы
    /// </summary>
    public class SystemParametersContainer
    {
        /// <summary>
        /// Starts as a new instance, so a container built in code is never missing its parameters.
        /// A JSON payload that omits the member keeps this instance, while the other members
        /// default to null.
        /// </summary>
        public SystemParameters SystemParameters { get; set; } = new SystemParameters();

        /// <summary>
        /// Параметры диагностики Применяемые по умолчанию
        /// </summary>
        public DiagParam[] DefaultNodeDiagParameters { get; set; }

        /// <summary>
        /// Параметры диагностики Применяемые по умолчанию для точки учета
        /// </summary>
        public DiagMeasurePointDefaultParams DefaultMeasurePointDiagParameters { get; set; }

        /// <summary>
        /// Файлы пользовательской персонализации
        /// </summary>
        public PersonalizationFilesContainer PersonalizationFiles { get; set; }

        /// <summary>
        /// Дополнительные параметры
        /// </summary>
        public SystemParametersAdvanced AdvancedParameters { get; set; }
    }

    /// <summary>
    /// Запрос на тестирование настроек сервера Протокола Простой передачи почты
    /// </summary>
    public class TestSmtpSettingsRequest
    {
        /// <summary>
        /// Адрес электронной почты получателя
        /// </summary>
        [Required]
        public string EmailAddress { get; set; }
        /// <summary>
        /// Настройки контроллера Протокола Простой передачи почты
        /// </summary>
        [Required]
        public Models.SystemParametersMessaging Messaging { get; set; }
    }

    /// <summary>
    /// Информация о разрешенных объектах в области видимости Контрагента и Группы контрагентов
    /// </summary>
    public class TrusteeAllowedEntities
    {
        /// <summary>
        /// Разрешенные Узлы
        /// </summary>
        public ICollection<AccountNode> Nodes { get; set; }
        /// <summary>
        /// Разрешенные Точки учета
        /// </summary>
        public int[] MeasurePoints { get; set; }
        /// <summary>
        /// Разрешенные диаграммы
        /// </summary>
        public int[] Diagrams { get; set; }
        /// <summary>
        /// Разрешенные отчеты
        /// </summary>
        public int[] Reports { get; set; }
        /// <summary>
        /// Разрешенные Группы узлов
        /// </summary>
        public TrusteeAllowedNodeGroup[] NodeGroups { get; set; }
    }
    
    /// <summary>
    /// Информация о загружаемом на сервер файле
    /// </summary>
    public class UploadFile
    {
        /// <summary>
        /// Имя файла
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Содержимое файла
        /// </summary>
        public byte[] Content { get; set; }
    }

    /// <summary>
    /// Информация по графику
    /// </summary>
    public class TemperatureChartResponseParameters
    {
        /// <summary>
        /// Measure point the chart data belongs to. It is null when not assigned.
        /// </summary>
        public MeasurePoint MeasurePoint;
        /// <summary>
        /// The float norm fields default to 0 when not set. A zero therefore cannot be told apart
        /// from a norm that was never filled.
        /// </summary>
        public float NormT1;
        public float NormT2;
        public float NormToutdoor;
        /// <summary>
        /// Records plotted on the chart. It is null rather than empty when not assigned.
        /// </summary>
        public TemperatureComplianceAnalysisDataRecordObject[] Data;
    }

    /// <summary>
    /// Информация о получаемом объявлении
    /// </summary>
    public class AnnouncementGetResponseParameters
    {
        /// <summary>
        /// Объявление
        /// </summary>
        public Models.Notification Announcement { get; set; }
        
        /// <summary>
        /// Аккаунты для получения объявлений
        /// </summary>
        public PublicAccount[] Accounts { get; set; }
    }
    
    /// <summary>
    /// Информация о запросе на создание/редактирование объявления
    /// </summary>
    public class EditAnnouncementParameters
    {
        /// <summary>
        /// Объявление
        /// </summary>
        [Required]
        public Models.Notification Announcement { get; set; }
        /// <summary>
        /// Идентификаторы аккаунтов, которым необходимо отправить объявление
        /// </summary>
        public int[] AccountIds { get; set; }
    }

    /// <summary>
    /// Информация о запросе на авторизацию в системе Сбора и обработки данных для МИ
    /// </summary>
    public class AuthorizePollServiceRequestParameters
    {
        /// <summary>
        /// Наименование учетной единицы, которую авторизуют
        /// </summary>
        [Required(AllowEmptyStrings = false)]
        public string Title { get; set; }
    }

    /// <summary>
    /// Информация о запросе на получение списка объединенных в группы для их учета
    /// </summary>
    public class GetBalanceGroupListResponseParameters
    {
        /// <summary>
        /// Группы для их учета
        /// </summary>
        public BalanceGroup[] BalanceGroups { get; set; }
        /// <summary>
        /// Информация о точках учета
        /// </summary>
        public MeasurePoint[] MeasurePointList { get; set; }
    }
    
    /// <summary>
    /// Информация об объединенных в группу для их учета
    /// </summary>
    public class GetBalanceGroupResponseParameters
    {
        /// <summary>
        /// Группа
        /// </summary>
        [Required]
        public BalanceGroup BalanceGroup { get; set; }
        /// <summary>
        /// Объединенные в группу точки учета
        /// </summary>
        [Required]
        public MeasurePoint[] MeasurePoints { get; set; }
    }

    /// <summary>
    /// Информация о потреблении ЭР объединенными в группу денными для их учета
    /// </summary>
    public class BalanceGroupRecord
    {
        /// <summary>
        /// Название объекта (Головы или Участка)
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Адрес объекта (Головы или Участка)
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// Идентификатор узла боаланса
        /// </summary>
        public int? NodeId { get; set; }

        /// <summary>
        /// Идентификатор помещения
        /// </summary>
        public int? RoomId { get; set; }

        /// <summary>
        /// Информация о потреблении энергоресурса объекта (Головы или Участка)
        /// </summary>
        public BalanceAnalysisItem Data { get; set; }
    }

    /// <summary>
    /// Информация о данных объединенных в группу для их учета
    /// </summary>
    public class GetBalanceGroupDataResponseParameters
    {
        /// <summary>
        /// Информация о потреблении Голов в сечениях
        /// </summary>
        public BalanceGroupRecord[] HeadConsumption { get; set; }

        /// <summary>
        /// Информация о потреблении Участков в сечениях
        /// </summary>
        public BalanceGroupRecord[] GroupConsumption { get; set; }

        /// <summary>
        /// Информация о потреблении Головой в сечениях
        /// </summary>
        public BalanceAnalysisItem TotalHeadConsumption { get; set; }

        /// <summary>
        /// Информация о потреблении всеми участками в сечениях
        /// </summary>
        public BalanceAnalysisItem TotalGroupConsumption { get; set; }

        /// <summary>
        /// Информация о суммарных значениях абс. и отн. небаланса по Участкам или Головам, входящим в состав Группы(взаимоисключающие)
        /// </summary>
        public BalanceItem Imbalance { get; set; }

        /// <summary>
        /// Информация о суммарных значениях абс. и отн. небаланса по Участкам и Головам, входящим в состав Группы
        /// </summary>
        public BalanceItem AbsoluteImbalance { get; set; }

        /// <summary>
        /// Информация о параметрах учитываемых в расчете небалансов
        /// </summary>
        public DataParameter[] SelectedParameters { get; set; }
    }

    /// <summary>
    /// Предыдущие значения объединенных в группу для их учета денных для их учета
    /// </summary>
    public class GetBalanceGroupAdditionalDataResponseParameters
    {
        /// <summary>
        /// Предыдущие значения потребления Голов в сечениях
        /// </summary>
        public BalanceAverageConsumptionRecord[] HeadAverageConsumption { get; set; }

        /// <summary>
        /// Предыдущие значения потребления Участков в сечениях
        /// </summary>
        public BalanceAverageConsumptionRecord[] GroupAverageConsumption { get; set; }
    }
}
