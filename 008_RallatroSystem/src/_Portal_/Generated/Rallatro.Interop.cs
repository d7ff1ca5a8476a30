/*
 * Defines the fixed integer codes that name each operation, request and notification the program
 * tells apart, as the Operation enum, plus the UpdateSystemAction enum of system update steps.
 * Each Operation member carries a DescriptionAttribute with a Russian label meant for display.
 * That label is reachable only through reflection or TypeDescriptor, while ToString and Enum.Parse
 * work on the member names. Both enums use int as the underlying type. Their values are explicit,
 * so reordering or inserting members never renumbers existing ones.
 */
using System.Runtime.CompilerServices;
using System.ComponentModel;
namespace Rallatro.Interop
{
    /// <summary>
    /// Members are declared in strictly ascending order of value, from 0 up to 20385, so no two
    /// names share a code, and a new member can be appended at the end while keeping that order.
    /// The codes are sparse. Casting an int that matches no member, such as (Operation)3, still
    /// compiles and runs; Enum.IsDefined reports that value as false, and ToString prints it as
    /// "3".
    /// </summary>
    public enum Operation
    {
        /// <summary>
        /// The Russian text reads "Not set". Each DescriptionAttribute holds only this label and
        /// nothing in the enum reads it, so code that shows operations to users has to fetch it via
        /// GetCustomAttribute or TypeDescriptor.
        /// </summary>
        [Description("Не задана")]
        UNDEFINED = 0, 
        [Description("Вход в систему")]
        LOGIN = 1, 
        [Description("Выход из системы")]
        LOGOUT = 2, 
        /// <summary>
        /// Codes 3 and 4 are not assigned. CANCEL_REQUEST keeps 5 and PING keeps 6 because the
        /// explicit values, not the position in the list, fix each code.
        /// </summary>
        [Description("Отмена выполнения запроса")]
        CANCEL_REQUEST = 5, 
        [Description("Проверка соединения с сервером")]
        PING = 6, 
        /// <summary>
        /// INS_EVENT_SUBSCRIBER and DEL_EVENT_SUBSCRIBER, at 11 and 12, form an add and remove pair
        /// for notification subscriptions, per their labels.
        /// </summary>
        [Description("Подписка на извещение")]
        INS_EVENT_SUBSCRIBER = 11, 
        [Description("Удаление подписки на извещение")]
        DEL_EVENT_SUBSCRIBER = 12, 
        [Description("Изменение системных параметров")]
        EDIT_SYSTEM_PARAMETERS = 22, 
        /// <summary>
        /// The label marks 105 as a notification about a change in a poll task's execution state,
        /// not a request. Notification members are spread through every range, for example
        /// ENTITY_CHANGED at 20126 and NotifyMeasurePointLastDataChanged at 20385.
        /// </summary>
        [Description("Уведомление об изменение состояния задания на опрос")]
        UPDATE_POLLTASK_EXECUTION_STATE = 105, 
        /// <summary>
        /// Codes 201 to 213 cover poll ports, poll sessions and device traffic: port creation,
        /// session open and close, log messages, current data, remote console, and device requests
        /// and responses. 204 and 207 to 209 are gaps.
        /// </summary>
        [Description("Создание порта опроса")]
        INS_POLL_PORT = 201, 
        [Description("Открытие сессии опроса")]
        OPEN_POLL_SESSION = 202, 
        [Description("Запись сообщения в журнал опроса")]
        LOG_POLL_MESSAGE = 203, 
        [Description("Закрытие сессии опроса")]
        CLOSE_POLL_SESSION = 205, 
        [Description("Сохранение текущих данных")]
        SAVE_CURRENT_DATA = 206, 
        [Description("Удаленное управление устройством")]
        POLL_REMOTECONSOLE = 210, 
        [Description("Отправка управляющей команды устройству")]
        SEND_DEVICE_REQUEST = 211, 
        [Description("Уведомление об изменении состояния подключения к устройству")]
        NOTIFY_DEVICE_CONN = 212, 
        [Description("Уведомление об ответе устройства на запрос")]
        GET_DEVICE_RESPONSE = 213, 
        /// <summary>
        /// The 7000s range starts here with device, device network and measure point edits.
        /// EDIT_DEVICE, DEL_DEVICE and GET_DEVICE sit at 7009, 7020 and 7964, so related operations
        /// are not adjacent by value.
        /// </summary>
        [Description("Редактирование устройства")]
        EDIT_DEVICE = 7009, 
        [Description("Создание точки учета")]
        INS_MEASUREPOINT = 7010, 
        [Description("Удаление сети устройств")]
        DEL_DEVICE_NETWORK = 7019, 
        [Description("Удаление устройства")]
        DEL_DEVICE = 7020, 
        [Description("Удаление точки учета")]
        DEL_MEASUREPOINT = 7021, 
        [Description("Формирование отчета")]
        GENERATE_REPORT = 7811, 
        [Description("Получение точек учета")]
        GET_MEASUREPOINT = 7962, 
        /// <summary>
        /// This label ends with a space, which display code that compares labels sees as part of
        /// the text. GET_DEVICE_LIST at 20269 is a separate code for listing devices.
        /// </summary>
        [Description("Получение списка устройств либо информации об устройстве ")]
        GET_DEVICE = 7964, 
        [Description("Изменение точки учета")]
        UPD_MEASUREPOINT = 7971, 
        [Description("Редактирование сети устройств")]
        EDIT_DEVICE_NETWORK = 7978, 
        [Description("Получение списка сессий опроса")]
        GET_POLLSESSION_LIST = 8007, 
        [Description("Просмотр протоколов опроса")]
        GET_POLLSESSION_LOG = 8008, 
        [Description("Просмотр подключенных пользователей")]
        GET_USER_SESSION = 8010, 
        [Description("Отключение пользователя")]
        DEL_CLIENT_SESSION = 8012, 
        [Description("Получение параметров порта опроса")]
        GET_POLL_PORT = 8038, 
        [Description("Удаление порта опроса")]
        DEL_POLL_PORT = 8039, 
        [Description("Обновление параметров порта опроса")]
        UPD_POLL_PORT = 8040, 
        [Description("Получение учетных записей")]
        GET_ACCOUNT = 8052, 
        [Description("Создание новой учетной записи")]
        INS_ACCOUNT = 8053, 
        [Description("Редактирование учетной записи")]
        UPD_ACCOUNT = 8054, 
        [Description("Удаление учетной записи")]
        DEL_ACCOUNT = 8055, 
        [Description("Получение договорных нагрузок")]
        GET_CONTRACTLOAD = 8059, 
        [Description("Получение принадлежности учетных записей группам")]
        GET_ACCOUNTGROUP_MEMBERSHIP = 8062, 
        [Description("Смена пароля")]
        CHANGE_OWN_PASSWORD = 8064, 
        [Description("Получение групп объектов")]
        GET_NODEGROUP = 8078, 
        [Description("Получение состояния данных")]
        GET_DATA_STATUS = 8107, 
        [Description("Получение группы или списка групп учетных записей")]
        GET_ACCOUNTGROUP = 8117, 
        [Description("Редактирование группы учетных записей")]
        UPD_ACCOUNTGROUP = 8118, 
        [Description("Создание группы учетных записей")]
        INS_ACCOUNTGROUP = 8119, 
        [Description("Удаление группы учетных записей")]
        DEL_ACCOUNTGROUP = 8121, 
        /// <summary>
        /// Names switch between upper snake case and PascalCase, as with GetIncident, CloseIncident
        /// and DelIncident. Enum.Parse and ToString use the names exactly as written, and
        /// Enum.Parse is case-sensitive by default, so "GET_INCIDENT" would not parse to this
        /// member.
        /// </summary>
        [Description("Просмотр нештатных ситуаций")]
        GetIncident = 8139, 
        [Description("Закрытие нештатных ситуаций")]
        CloseIncident = 8143, 
        [Description("Обновление системы")]
        UPDATE_SYSTEM = 8163, 
        [Description("Просмотр журналов протоколирования")]
        GET_LOG_FILES = 8169, 
        /// <summary>
        /// The 20000s range begins at 20019 and holds most of the codes. Within it, groups often
        /// come as consecutive INS, UPD, DEL and GET runs, for example service company at 20089 to
        /// 20092 and customer at 20179 to 20182.
        /// </summary>
        [Description("Удаление помещения")]
        DEL_ROOM = 20019, 
        [Description("Сохранение помещения")]
        SAVE_ROOM = 20020, 
        [Description("Прослушивание аудиозаписей установки соединения")]
        GET_POLLSESSION_AUDIO = 20080, 
        [Description("Голосовые сообщения")]
        EDIT_VOICEMESSAGE = 20082, 
        [Description("Сохранение аудиозаписи установки соединения при опросе")]
        INS_POLLSESSION_AUDIO = 20086, 
        [Description("Получение обслуживающей организации")]
        GET_SERVICE_COMPANY = 20089, 
        [Description("Редактирование обслуживающей организации")]
        UPD_SERVICE_COMPANY = 20090, 
        [Description("Удаление обслуживающей организации")]
        DEL_SERVICE_COMPANY = 20091, 
        [Description("Создание обслуживающей организации")]
        INS_SERVICE_COMPANY = 20092, 
        [Description("Баланс по дому")]
        GET_HOUSE_BALANCE_DATA = 20102, 
        /// <summary>
        /// The label names both SMS and E-mail, so one code covers either channel.
        /// TEST_SMTP_SETTINGS at 20268 is a separate code for sending a test message with the mail
        /// server settings.
        /// </summary>
        [Description("Отправка сообщений (SMS / E-mail)")]
        SEND_MESSAGE = 20108, 
        [Description("Просмотр системного журнала")]
        GET_SYSTEM_LOG = 20110, 
        [Description("Резервное копирование базы данных")]
        BACKUP_DATABASE = 20112, 
        [Description("Создание мнемосхемы")]
        INS_MAP = 20120, 
        [Description("Редактирование мнемосхемы")]
        UPD_MAP = 20121, 
        [Description("Удаление мнемосхемы")]
        DEL_MAP = 20122, 
        [Description("Получение мнемосхемы / списка мнемосхем")]
        GET_MAP = 20123, 
        /// <summary>
        /// ENTITY_CHANGED, LOCK_ENTITY and UNLOCK_ENTITY take the consecutive codes 20126 to 20128.
        /// </summary>
        [Description("Уведомление об изменении сущности")]
        ENTITY_CHANGED = 20126, 
        [Description("Блокировка сущности")]
        LOCK_ENTITY = 20127, 
        [Description("Снятие блокировки сущности")]
        UNLOCK_ENTITY = 20128, 
        [Description("Просмотр журнала отправленных сообщений")]
        GET_MESSAGE_LOG = 20140, 
        [Description("Получение параметров диагностики по умолчанию")]
        GET_DIAG_DEFAULTS = 20144, 
        [Description("Просмотр журнала действий пользователя")]
        GET_ACCOUNT_LOG = 20150, 
        [Description("Редактирование отчетной формы")]
        EDIT_REPORT_TEMPLATE = 20160, 
        /// <summary>
        /// Outdoor temperature has three codes that are not adjacent: GET at 20163, SET at 20164
        /// and DEL_OUTDOOR_TEMPERATURE at 20300.
        /// </summary>
        [Description("Просмотр справочника температур")]
        GET_OUTDOOR_TEMPERATURE = 20163, 
        [Description("Сохранение среднесуточной температуры")]
        SET_OUTDOOR_TEMPERATURE = 20164, 
        [Description("Уведомление об изменении системного времени")]
        SYSTEMTIME_CHANGED = 20168, 
        [Description("Получение параметров задания на опрос")]
        GET_POLLTASK = 20169, 
        [Description("Запуск задания на опрос")]
        START_POLLTASK = 20171, 
        [Description("Остановка задания на опрос")]
        STOP_POLLTASK = 20172, 
        [Description("Получение списка заданий на опрос")]
        GET_POLLTASK_LIST = 20173, 
        /// <summary>
        /// Per their labels, three poll requests differ in what they read: POLL_ARCHIVE at 20175
        /// reads archive data, POLL_CURRENT at 20176 reads current data, and POLL_FORCED at 20273
        /// runs a forced poll.
        /// </summary>
        [Description("Опрос архивных данных")]
        POLL_ARCHIVE = 20175, 
        [Description("Опрос текущих данных")]
        POLL_CURRENT = 20176, 
        [Description("Получение потребителей")]
        GET_CUSTOMER = 20179, 
        [Description("Создание потребителя")]
        INS_CUSTOMER = 20180, 
        [Description("Удаление потребителя")]
        DEL_CUSTOMER = 20181, 
        [Description("Изменение потребителя")]
        UPD_CUSTOMER = 20182, 
        [Description("Изменение списка опрашиваемых объектов учета у задания")]
        SET_POLLTASK_MEASUREPOINTS = 20187, 
        [Description("Получение объекта учета")]
        GET_NODE = 20189, 
        [Description("Редактирование объекта учета")]
        EDIT_NODE = 20190, 
        [Description("Удаление объекта учета")]
        DEL_NODE = 20192, 
        [Description("Получение точек учета, использующих подключение")]
        GET_POLLPROFILE_MEASUREPOINTS = 20199, 
        [Description("Просмотр данных по объекту учета")]
        GET_CONSUMPTION_NODE = 20201, 
        [Description("Уведомление об изменении лицензии")]
        NOTIFY_LICENSE_CHANGED = 20203, 
        [Description("Снятие блокировки порта опроса")]
        UNBLOCK_POLL_PORT = 20206, 
        [Description("Получение состояния портов опроса")]
        GET_POLLPORTS_STATUS = 20207, 
        [Description("Изменение приоритета задания на опрос")]
        SET_POLLTASK_PRIORITY = 20208, 
        [Description("Перемещение точки учета в другой объект учета")]
        MOVE_MEASUREPOINT = 20214, 
        [Description("Активация порта опроса")]
        ACTIVATE_POLL_PORT = 20217, 
        [Description("Деактивация порта опроса")]
        DEACTIVATE_POLL_PORT = 20218, 
        [Description("Получение списка внешних модулей")]
        GET_PLUGIN_LIST = 20221, 
        [Description("Добавление внешнего модуля")]
        ADD_PLUGIN = 20222, 
        [Description("Удаление внешнего модуля")]
        DEL_PLUGIN = 20223, 
        [Description("Получение параметров внешнего модуля")]
        GET_PLUGIN_SETTINGS = 20224, 
        [Description("Сохранение параметров внешнего модуля")]
        SET_PLUGIN_SETTINGS = 20225, 
        /// <summary>
        /// The label says a link with a GPRS controller was established or broken.
        /// NotifyControllerIsOnlineChanged at 20365 is a distinct code about controller connection
        /// state, so a handler keyed on one value will not see the other.
        /// </summary>
        [Description("Установлена / разорвана связь с GPRS-контроллером")]
        DEVICE_ONLINE_CHANGED = 20226, 
        [Description("Получение датчиков")]
        GET_SENSOR = 20229, 
        [Description("Создание модели датчика")]
        INS_SENSOR_TYPE = 20230, 
        [Description("Изменение модели датчика")]
        UPD_SENSOR_TYPE = 20231, 
        [Description("Удаление модели датчика")]
        DEL_SENSOR_TYPE = 20232, 
        [Description("Сравнение потребления с договорной нагрузкой")]
        GET_CONTRACT_ANALYSIS_DATA = 20236, 
        [Description("Сохранение определяемых драйвером данных об устройстве")]
        SET_DEVICE_TAG = 20237, 
        /// <summary>
        /// DelIncident at 20238 lies far from GetIncident at 8139 and CloseIncident at 8143, so a
        /// range of codes does not map to one feature area.
        /// </summary>
        [Description("Удаление нештатной ситуации")]
        DelIncident = 20238, 
        [Description("Импорт данных")]
        IMPORT_DATA = 20243, 
        [Description("Экспорт данных")]
        EXPORT_DATA = 20244, 
        [Description("Сохранение данных о потреблении из внешнего источника")]
        SaveConsumptionData = 20245, 
        [Description("Получение обслуживающих инженеров")]
        GET_SERVICEMAN = 20247, 
        [Description("Создание обслуживающего инженера")]
        INS_SERVICEMAN = 20248, 
        [Description("Изменение обслуживающего инженера")]
        UPD_SERVICEMAN = 20249, 
        [Description("Удаление обслуживающего инженера")]
        DEL_SERVICEMAN = 20250, 
        [Description("Задание пароля учетной записи")]
        SET_ACCOUNT_PASSWORD = 20251, 
        [Description("Просмотр температурного графика")]
        GET_TEMPERATURE_CHART = 20252, 
        [Description("Просмотр журнала подключений пользователей")]
        GET_USER_SESSION_LOG = 20253, 
        [Description("Редактирование групп объектов")]
        EDIT_NODEGROUP = 20254, 
        [Description("Получение списка объектов учета")]
        GET_NODE_LIST = 20256, 
        [Description("Получение данных для формы свойств объекта учета")]
        GET_NODE_PROPERTYFORM_DATA = 20257, 
        [Description("Получение дополнительной информации при подключении")]
        GET_LOGIN_EXTRA_INFO = 20258, 
        [Description("Получение списка отчетов, разрешенных для учетной записи")]
        GET_REPORT_LIST_ALLOWED = 20260, 
        [Description("Получение списка отчетов")]
        GET_REPORT_LIST = 20261, 
        [Description("Редактирование отчета")]
        EDIT_REPORT = 20262, 
        [Description("Удаление отчета")]
        DEL_REPORT = 20263, 
        [Description("Групповая операция с объектами учета")]
        NODE_BATCH_OPERATION = 20264, 
        [Description("Групповая операция с точками учета")]
        MEASUREPOINT_BATCH_OPERATION = 20265, 
        [Description("Получение системных параметров")]
        GET_SYSTEM_PARAMETERS = 20267, 
        [Description("Проверка настроек SMTP-сервера (тестовое сообщение)")]
        TEST_SMTP_SETTINGS = 20268, 
        [Description("Получение списка устройств")]
        GET_DEVICE_LIST = 20269, 
        [Description("Получение списка точек учета")]
        GET_MEASUREPOINT_LIST = 20270, 
        [Description("Получение списка сетей устройств")]
        GET_DEVICE_NETWORK_LIST = 20271, 
        [Description("Получение свойств сети устройств")]
        GET_DEVICE_NETWORK = 20272, 
        [Description("Принудительный опрос")]
        POLL_FORCED = 20273, 
        [Description("Сохранение ресурсоснабжающей организации")]
        SAVE_SUPPLIER = 20275, 
        [Description("Удаление ресурсоснабжающей организации")]
        DEL_SUPPLIER = 20276, 
        [Description("Получение ресурсоснабжающей организации")]
        GET_SUPPLIER = 20277, 
        [Description("Получение списка ресурсоснабжающих организаций")]
        GET_SUPPLIER_LIST = 20278, 
        /// <summary>
        /// Per the labels, this code reads a measure point's integrator values and SaveTotalsData
        /// at 20337 stores them from an external source. Consumption data has its own codes:
        /// GET_MEASUREPOINT_CONSUMPTION, SaveConsumptionData and DeleteConsumptionData.
        /// </summary>
        [Description("Получение интеграторов по точке учета")]
        GET_MEASUREPOINT_TOTALS = 20279, 
        [Description("Получение потребления по точке учета")]
        GET_MEASUREPOINT_CONSUMPTION = 20280, 
        [Description("Получение последних данных о потреблении по точке учета")]
        GET_MEASUREPOINT_LAST_CONSUMPTION = 20281, 
        [Description("Получение списка отчетных форм")]
        GET_REPORT_TEMPLATE_LIST = 20282, 
        [Description("Получение базы настроек устройства")]
        GET_DEVICE_CONFIG = 20283, 
        [Description("Получение помещений для личного кабинета жильца")]
        GET_TENANT_ROOMS = 20284, 
        [Description("Получение данных по счетчику")]
        GET_COUNTER_DATA = 20285, 
        /// <summary>
        /// ACTIVATE_LICENSE, REMOVE_LICENSE and GET_ACTIVATION_INFO take 20286 to 20288. The
        /// licence change notification is NOTIFY_LICENSE_CHANGED at 20203.
        /// </summary>
        [Description("Активация лицензии")]
        ACTIVATE_LICENSE = 20286, 
        [Description("Удаление лицензии")]
        REMOVE_LICENSE = 20287, 
        [Description("Получение информации для активации")]
        GET_ACTIVATION_INFO = 20288, 
        [Description("Уведомление об изменении часового пояса")]
        NOTIFY_TIMEZONE_CHANGED = 20289, 
        [Description("Получение помещения")]
        GET_ROOM = 20290, 
        [Description("Ввод показаний счетчика")]
        SET_COUNTER_TOTALS = 20295, 
        [Description("Получение архива событий устройства")]
        GET_DEVICE_EVENTS = 20297, 
        [Description("Уведомление о новом сообщении в журнале опроса")]
        NOTIFY_POLL_LOG_MESSAGE = 20298, 
        [Description("Удаление среднесуточной температуры")]
        DEL_OUTDOOR_TEMPERATURE = 20300, 
        [Description("Редактирование модели оборудования")]
        EDIT_EQUIPMENT_MODEL = 20302, 
        [Description("Удаление модели оборудования")]
        DEL_EQUIPMENT_MODEL = 20303, 
        [Description("Получение модели оборудования")]
        GET_EQUIPMENT_MODEL = 20304, 
        [Description("Получение списка моделей оборудования")]
        GET_EQUIPMENT_MODEL_LIST = 20305, 
        [Description("Изменение типа объекта учета")]
        CHANGE_NODE_TYPE = 20311, 
        [Description("Получение электрической мощности по точке учета")]
        GET_MEASUREPOINT_ELECTRIC_POWER = 20313, 
        [Description("Сводка по дому")]
        GET_HOUSE_SUMMARY_DATA = 20314, 
        [Description("Получение списка заданий формирования отчетов")]
        GET_REPORT_GENERATING_TASK_LIST = 20316, 
        [Description("Получение задания формирования отчетов")]
        GET_REPORT_GENERATING_TASK = 20317, 
        [Description("Редактирование задания формирования отчетов")]
        EDIT_REPORT_GENERATING_TASK = 20318, 
        [Description("Удаление задания формирования отчетов")]
        DEL_REPORT_GENERATING_TASK = 20319, 
        [Description("Получает список учетных записей с ограниченной информацией")]
        GET_ACCOUNT_LIST_LIMITED = 20320, 
        /// <summary>
        /// DEL_NODE_FILE, READ_NODE_FILE, CREATE_NODE_FILE and WRITE_NODE_FILE, at 20321 to 20324,
        /// are the four document operations on an accounting object.
        /// </summary>
        [Description("Удаление документа из объекта учета")]
        DEL_NODE_FILE = 20321, 
        [Description("Чтение документа из объекта учета")]
        READ_NODE_FILE = 20322, 
        [Description("Создание документа в объекте учета")]
        CREATE_NODE_FILE = 20323, 
        [Description("Запись документа в объект учета")]
        WRITE_NODE_FILE = 20324, 
        [Description("Отключение GPRS-контроллера")]
        DisconnectGprsController = 20325, 
        [Description("Получение потребления по помещениям дома")]
        GET_ROOMS_CONSUMPTION = 20326, 
        /// <summary>
        /// Per their labels, 20327 to 20329 are the access recovery request, the password reset and
        /// the reset token check. SET_ACCOUNT_PASSWORD at 20251 and CHANGE_OWN_PASSWORD at 8064 are
        /// separate password codes.
        /// </summary>
        [Description("Запрос на восстановление доступа к учетной записи")]
        RECOVER_ACCOUNT = 20327, 
        [Description("Сброс пароля учетной записи")]
        RESET_PASSWORD = 20328, 
        [Description("Проверка маркера сброса пароля для учетной записи")]
        CHECK_PASSWORD_RESET_TOKEN = 20329, 
        [Description("Событие от службы опроса")]
        RAISE_POLL_EVENT = 20330, 
        [Description("Изменение режима отопительного сезона на объекте учета")]
        SET_NODE_HEATING_SEASON = 20331, 
        [Description("Получение списка уведомлений пользователя")]
        GET_NOTIFICATIONS = 20332, 
        [Description("Событие о появлении нового уведомления в центре уведомлений")]
        NOTIFICATION_CENTER_NEW_ITEM = 20333, 
        [Description("Событие об удалении уведомления в центре уведомлений")]
        NOTIFICATION_CENTER_DEL_ITEM = 20334, 
        [Description("Получение службой опроса своих портов опроса")]
        GET_MY_POLL_PORTS = 20335, 
        [Description("Экспорт данных в формат xml80020")]
        ExportDataToXml80020 = 20336, 
        [Description("Сохранение значений интеграторов из внешнего источника")]
        SaveTotalsData = 20337, 
        /// <summary>
        /// From 20336 on, names are PascalCase except the custom attribute run at 20346 to 20350,
        /// which matters when matching names as strings.
        /// </summary>
        [Description("Создание группы портов опроса")]
        InsPollPortGroup = 20339, 
        [Description("Изменение группы портов опроса")]
        UpdPollPortGroup = 20340, 
        [Description("Удаление группы портов опроса")]
        DelPollPortGroup = 20341, 
        [Description("Получение списка групп портов опроса")]
        GetPollPortGroupList = 20342, 
        [Description("Уведомление об изменении состояния сигнала в объекте учета")]
        NotifyNodeSignalStateChanged = 20343, 
        [Description("Создание атрибута")]
        INS_CUSTOM_ATTRIBUTE = 20346, 
        [Description("Изменение атрибута")]
        UPD_CUSTOM_ATTRIBUTE = 20347, 
        [Description("Получение атрибута")]
        GET_CUSTOM_ATTRIBUTE = 20348, 
        [Description("Удаление атрибута")]
        DEL_CUSTOM_ATTRIBUTE = 20349, 
        [Description("Получение списка атрибутов")]
        GET_CUSTOM_ATTRIBUTE_LIST = 20350, 
        [Description("Удаление записей со значениями интеграторов")]
        DeleteTotalsData = 20351, 
        [Description("Удаление записей с данными о потреблении")]
        DeleteConsumptionData = 20352, 
        [Description("Получение журнала нештатных ситуаций по точке учета")]
        GetMeasurePointIncidentLog = 20353, 
        [Description("Получение инспектора")]
        GetInspector = 20355, 
        [Description("Получение списка инспекторов")]
        GetInspectorList = 20356, 
        [Description("Сохранение инспектора")]
        SaveInspector = 20357, 
        [Description("Удаление инспектора")]
        DelInspector = 20358, 
        [Description("Получение контроллера")]
        GetController = 20360, 
        [Description("Получение списка контроллеров")]
        GetControllerList = 20361, 
        [Description("Получение списка сеансов соединения GPRS-контроллера с системой")]
        GetGprsControllerSessionList = 20364, 
        [Description("Уведомление об изменении состояния подключения контроллера")]
        NotifyControllerIsOnlineChanged = 20365, 
        [Description("Получение списка объявлений")]
        GetAnnouncementList = 20367, 
        [Description("Редактирование объявления")]
        EditAnnouncement = 20368, 
        [Description("Удаление объявления")]
        DelAnnouncement = 20369, 
        [Description("Вызов GPRS-контроллера")]
        CallGprsController = 20370, 
        [Description("Получение объявления")]
        GetAnnouncement = 20371, 
        [Description("Получение сводной статистики по портам опроса GSM")]
        GetPollPortsSummaryGsmStatistics = 20372, 
        [Description("Получение статистики GSM по порту опроса")]
        GetPollPortGsmStatistics = 20374, 
        [Description("Редактирование балансовой группы")]
        SaveBalanceGroup = 20376, 
        [Description("Удаление балансовой группы")]
        DeleteBalanceGroup = 20377, 
        [Description("Получение списка балансовых групп")]
        GetBalanceGroupList = 20378, 
        [Description("Получение записи из журнала работ на объекте учета")]
        GetNodeJob = 20379, 
        [Description("Получение списка записей из журнала работ на объекте учета")]
        GetNodeJobList = 20380, 
        [Description("Удаление записи из журнала работ на объекте учета")]
        DelNodeJob = 20381, 
        [Description("Редактирование записи в журнале работ на объекте учета")]
        SaveNodeJob = 20382, 
        [Description("Удаление уведомления из центра уведомлений пользователя")]
        DeleteMyNotification = 20383, 
        [Description("Рассылка о расхождении часов оборудования и сервера")]
        NotifyDeviceTimeDifference = 20384, 
        /// <summary>
        /// The last member holds the highest code, 20385. The trailing comma after it is legal in
        /// C#, so a new member can be added below without touching this line.
        /// </summary>
        [Description("Рассылка об изменении последних данных точек учета")]
        NotifyMeasurePointLastDataChanged = 20385, 
    }
    /// <summary>
    /// Unlike Operation, these members have no Description labels, so a DescriptionAttribute lookup
    /// on them finds none. Values run from 0 to 6 without gaps, and Check, being 0, is the default
    /// of an unassigned field.
    /// </summary>
    public enum UpdateSystemAction
    {
        Check = 0, 
        /// <summary>
        /// Names pair actions with notifications: InstallSelfUpdate with StartSelfUpdateNotify and
        /// SelfUpdateFinishedNotify, and DownloadProductUpdate with DownloadProgressNotify. The
        /// enum itself enforces no order between them.
        /// </summary>
        InstallSelfUpdate = 1, 
        StartSelfUpdateNotify = 2, 
        SelfUpdateFinishedNotify = 3, 
        DownloadProductUpdate = 4, 
        DownloadProgressNotify = 5, 
        InstallProductUpdate = 6, 
    }
}
