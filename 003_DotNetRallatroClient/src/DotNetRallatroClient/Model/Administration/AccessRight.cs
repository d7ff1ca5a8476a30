using System.ComponentModel;


namespace Rallatro.Administration
{
    /// <summary>
    /// Список допустимых прав доступа
    /// </summary>
    public enum AccessRight
    {
        /// <summary>
        /// Members after EditNode = 1 are numbered implicitly, each one more than the member before
        /// it: EditSystemParameters is 2 and so on up to Activation at 10. ViewDeviceEvents = 12
        /// leaves 11 unused, EditRoom = 17 leaves 16 unused and ContractAnalysis = 19 leaves 18
        /// unused. After 19 the numbering runs on without gaps up to EditCustomAttributes.
        /// Inserting, removing or reordering a member below any explicit value shifts the number of
        /// every member after it, so new rights belong at the end. Every right except None and
        /// EditOwnNotificationSettings carries an AccessRightScope attribute that files it under
        /// Read, EditObjects, EditData, Poll or Admin. Reading the scope attribute of those two
        /// members finds nothing.
        /// </summary>
        [Description("Неопределенное право доступа")]
        None = 0,

        /// <summary>
        /// Редактирование объектов учета
        /// </summary>
        [Description("Редактирование объектов учета")]
        [AccessRightScope(AccessRightScope.EditObjects)]
        EditNode = 1,

        /// <summary>
        /// Изменение системных параметров
        /// </summary>
        [Description("Изменение системных параметров"), AccessRightScope(AccessRightScope.Admin)]
        EditSystemParameters,

        /// <summary>
        /// Просмотр и экспорт данных
        /// </summary>
        [Description("Просмотр и экспорт данных")]
        [AccessRightScope(AccessRightScope.Read)]
        ViewData,

        /// <summary>
        /// Печать новых отчетов
        /// </summary>
        [Description("Печать новых отчетов")]
        [AccessRightScope(AccessRightScope.Read)]
        PrintReport,

        /// <summary>
        /// Редактирование ресурсоснабжающих организаций
        /// </summary>
        [Description("Редактирование ресурсоснабжающих организаций"), AccessRightScope(AccessRightScope.EditObjects)]
        EditSupplier,

        /// <summary>
        /// Просмотр базы настроек устройства
        /// </summary>
        [Description("Просмотр базы настроек устройства"), AccessRightScope(AccessRightScope.Read)]
        ViewDeviceConfig,

        /// <summary>
        /// Личный кабинет жильца
        /// </summary>
        [Description("Личный кабинет жильца"), AccessRightScope(AccessRightScope.Read)]
        TenantOffice,

        /// <summary>
        /// Редактирование отчетов
        /// </summary>
        [Description("Редактирование отчетов"), AccessRightScope(AccessRightScope.EditObjects)]
        EditReport,

        /// <summary>
        /// Редактирование информационных панелей
        /// </summary>
        [Description("Редактирование информационных панелей"), AccessRightScope(AccessRightScope.EditObjects)]
        EditDashboard,

        /// <summary>
        /// Активация системы
        /// </summary>
        [Description("Активация системы"), AccessRightScope(AccessRightScope.Admin)]
        Activation,

        /// <summary>
        /// Просмотр архива событий устройства
        /// </summary>
        [Description("Просмотр архива событий устройства"), AccessRightScope(AccessRightScope.Read)]
        ViewDeviceEvents = 12,

        /// <summary>
        /// Ручной ввод показаний счетчика
        /// </summary>
        [Description("Ручной ввод показаний счетчика"), AccessRightScope(AccessRightScope.EditData)]
        ManualInputCounterTotals,

        /// <summary>
        /// Редактирование среднесуточных температур
        /// </summary>
        [Description("Редактирование среднесуточных температур"), AccessRightScope(AccessRightScope.EditObjects)]
        EditOutdoorTemperature,

        /// <summary>
        /// Редактирование моделей оборудования
        /// </summary>
        [Description("Редактирование моделей оборудования"), AccessRightScope(AccessRightScope.EditObjects)]
        EditEquipmentModel,

        /// <summary>
        /// Редактирование помещений
        /// </summary>
        [Description("Редактирование помещений"), AccessRightScope(AccessRightScope.EditObjects)]
        EditRoom = 17,

        /// <summary>
        /// Сравнение потребления
        /// </summary>
        [Description("Сравнение потребления"), AccessRightScope(AccessRightScope.Read)]
        ContractAnalysis = 19,

        /// <summary>
        /// Настройка автоматического формирования отчетов
        /// </summary>
        [Description("Настройка автоматического формирования отчетов"), AccessRightScope(AccessRightScope.EditObjects)]
        EditReportGeneratingTask,

        /// <summary>
        /// Температурный график
        /// </summary>
        [Description("Температурный график"), AccessRightScope(AccessRightScope.Read)]
        TemperatureChart,

        /// <summary>
        /// Сводка по дому
        /// </summary>
        [Description("Сводка по дому"), AccessRightScope(AccessRightScope.Read)]
        HouseSummary,

        /// <summary>
        /// Отключение GPRS-модема
        /// </summary>
        [Description("Отключение GPRS-модема"), AccessRightScope(AccessRightScope.Poll)]
        DisconnectGprsController,

        /// <summary>
        /// Баланс по дому
        /// </summary>
        [Description("Баланс по дому"), AccessRightScope(AccessRightScope.Read)]
        HouseBalance,

        /// <summary>
        /// Редактирование оборудования
        /// </summary>
        [Description("Редактирование оборудования"), AccessRightScope(AccessRightScope.EditObjects)]
        EditEquipment,

        /// <summary>
        /// Просмотр документов с ограниченным доступом
        /// </summary>
        [Description("Просмотр документов с ограниченным доступом"), AccessRightScope(AccessRightScope.Admin)]
        BrowseNonPublicNodeFile,

        /// <summary>
        /// Экспорт данных в формат Xml80020
        /// </summary>
        [Description("Экспорт данных в формат Xml80020"), AccessRightScope(AccessRightScope.Read)]
        ExportToXml80020,

        /// <summary>
        /// Редактирование служб, портов и групп портов опроса
        /// </summary>
        [Description("Редактирование служб, портов и групп портов опроса"), AccessRightScope(AccessRightScope.EditObjects)]
        EditPollPort,

        /// <summary>
        /// Редактирование обслуживающих инженеров
        /// </summary>
        [Description("Редактирование обслуживающих инженеров"), AccessRightScope(AccessRightScope.EditObjects)]
        EditServiceman,

        /// <summary>
        /// Импорт и ручной ввод данных
        /// </summary>
        [Description("Импорт и ручной ввод данных"), AccessRightScope(AccessRightScope.EditData)]
        SaveData,

        /// <summary>
        /// Редактирование инспекторов
        /// </summary>
        [Description("Редактирование инспекторов"), AccessRightScope(AccessRightScope.EditObjects)]
        EditInspector,

        /// <summary>
        /// Редактирование объявлений
        /// </summary>
        [Description("Редактирование объявлений"), AccessRightScope(AccessRightScope.EditObjects)]
        EditAnnouncement,

        /// <summary>
        /// Просмотр статистики портов опроса GSM
        /// </summary>
        [Description("Просмотр статистики портов опроса GSM"), AccessRightScope(AccessRightScope.Read)]
        ViewGsmStatistics,

        /// <summary>
        /// Просмотр статистики GPRS-модемов
        /// </summary>
        [Description("Просмотр статистики GPRS-модемов"), AccessRightScope(AccessRightScope.Read)]
        ViewControllersStatistics,

        /// <summary>
        /// Вызов GPRS-модема
        /// </summary>
        [Description("Вызов GPRS-модема"), AccessRightScope(AccessRightScope.Poll)]
        CallGprsController,

        /// <summary>
        /// Редактирование балансовых групп
        /// </summary>
        [Description("Редактирование балансовых групп"), AccessRightScope(AccessRightScope.EditObjects)]
        EditBalanceGroup,

        /// <summary>
        /// Редактирование работ на объектах учета
        /// </summary>
        [Description("Редактирование работ на объектах учета"), AccessRightScope(AccessRightScope.EditObjects)]
        EditNodeJob,

        /// <summary>
        /// Редактирование учетных записей и групп учетных записей
        /// </summary>
        [Description("Редактирование учетных записей и групп учетных записей"), AccessRightScope(AccessRightScope.EditObjects)]
        EditAccount,

        /// <summary>
        /// Разрешить прерывание опроса
        /// </summary>
        [Description("Разрешить прерывание опроса"), AccessRightScope(AccessRightScope.Poll)]
        ForceStopPoll,

        /// <summary>
        /// Печать готовых отчетов
        /// </summary>
        [Description("Печать готовых отчетов"), AccessRightScope(AccessRightScope.Read)]
        ViewPreparedReport,

        /// <summary>
        /// Мониторинг текущих
        /// </summary>
        [Description("Мониторинг текущих"), AccessRightScope(AccessRightScope.Poll)]
        PollCurrents,

        /// <summary>
        /// Редактирование своих параметров уведомлений
        /// </summary>
        [Description("Редактирование своих параметров уведомлений")]
        EditOwnNotificationSettings,

        /// <summary>
        /// Управление очередью сообщений
        /// </summary>
        [Description("Управление очередью сообщений"), AccessRightScope(AccessRightScope.Poll)]
        ControlMessageQueue,

        /// <summary>
        /// Редактирование территорий
        /// </summary>
        [Description("Редактирование территорий"), AccessRightScope(AccessRightScope.EditObjects)]
        EditTerritory,

        /// <summary>
        /// Редактирование результатов выполнения работ
        /// </summary>
        [Description("Редактирование результатов выполнения работ"), AccessRightScope(AccessRightScope.EditObjects)]
        EditNodeJobResolution,

        /// <summary>
        /// Разрешить опрос через любой порт
        /// </summary>
        [Description("Разрешить опрос через любой порт"), AccessRightScope(AccessRightScope.Poll)]
        AllowAnyPollPort,

        /// <summary>
        /// Редактирование точек учета
        /// </summary>
        [Description("Редактирование точек учета"), AccessRightScope(AccessRightScope.EditObjects)]
        EditMeasurePoint,

        /// <summary>
        /// Закрытие нештатной ситуации
        /// </summary>
        [Description("Закрытие нештатной ситуации"), AccessRightScope(AccessRightScope.EditObjects)]
        CloseIncident,

        /// <summary>
        /// Удаление нештатной ситуации
        /// </summary>
        [Description("Удаление нештатной ситуации"), AccessRightScope(AccessRightScope.EditObjects)]
        DeleteIncident,

        /// <summary>
        /// Перемещение точки учета в другой объект учета
        /// </summary>
        [Description("Перемещение точки учета в другой объект учета"), AccessRightScope(AccessRightScope.EditObjects)]
        MoveMeasurePoint,

        /// <summary>
        /// Редактирование групп объектов
        /// </summary>
        [Description("Редактирование групп объектов"), AccessRightScope(AccessRightScope.EditObjects)]
        EditNodeGroup,

        /// <summary>
        /// Редактирование обслуживающих организаций
        /// </summary>
        [Description("Редактирование обслуживающих организаций"), AccessRightScope(AccessRightScope.EditObjects)]
        EditServiceCompany,

        /// <summary>
        /// Редактирование потребителей
        /// </summary>
        [Description("Редактирование потребителей"), AccessRightScope(AccessRightScope.EditObjects)]
        EditCustomer,

        /// <summary>
        /// Редактирование мнемосхем
        /// </summary>
        [Description("Редактирование мнемосхем"), AccessRightScope(AccessRightScope.EditObjects)]
        EditMap,

        /// <summary>
        /// Добавление и удаление внешних модулей
        /// </summary>
        [Description("Добавление и удаление внешних модулей")]
        [AccessRightScope(AccessRightScope.Admin)]
        EditPlugins,

        /// <summary>
        /// Редактирование отчетных форм
        /// </summary>
        [Description("Редактирование отчетных форм"), AccessRightScope(AccessRightScope.EditObjects)]
        EditReportTemplate,

        /// <summary>
        /// Отправка сообщения пользователю
        /// </summary>
        [Description("Отправка сообщения пользователю")]
        [AccessRightScope(AccessRightScope.Admin)]
        SendMessage,

        /// <summary>
        /// Резервное копирование базы данных
        /// </summary>
        [Description("Резервное копирование базы данных")]
        [AccessRightScope(AccessRightScope.Admin)]
        BackupDatabase,

        /// <summary>
        /// Установка обновления
        /// </summary>
        [Description("Установка обновления")]
        [AccessRightScope(AccessRightScope.Admin)]
        InstallSystemUpdate,

        /// <summary>
        /// Просмотр подключенных пользователей
        /// </summary>
        [Description("Просмотр подключенных пользователей")]
        [AccessRightScope(AccessRightScope.Admin)]
        GetUserSessionList,

        /// <summary>
        /// Отключение пользователя
        /// </summary>
        [Description("Отключение пользователя")]
        [AccessRightScope(AccessRightScope.Admin)]
        CloseUserSession,

        /// <summary>
        /// Просмотр системного журнала
        /// </summary>
        [Description("Просмотр системного журнала")]
        [AccessRightScope(AccessRightScope.Admin)]
        ViewSystemLog,

        /// <summary>
        /// Просмотр журнала действий пользователя
        /// </summary>
        [Description("Просмотр журнала действий пользователя")]
        [AccessRightScope(AccessRightScope.Admin)]
        ViewAccountLog,

        /// <summary>
        /// Просмотр журнала подключений пользователя
        /// </summary>
        [Description("Просмотр журнала подключений пользователя")]
        [AccessRightScope(AccessRightScope.Admin)]
        ViewUserSessionLog,

        /// <summary>
        /// Просмотр журнала сообщений
        /// </summary>
        [Description("Просмотр журнала сообщений")]
        [AccessRightScope(AccessRightScope.Admin)]
        ViewMessageLog,

        /// <summary>
        /// Просмотр файлов журнала
        /// </summary>
        [Description("Просмотр файлов журнала")]
        [AccessRightScope(AccessRightScope.Admin)]
        ViewLogFiles,

        /// <summary>
        /// Управление очередью опроса
        /// </summary>
        [Description("Управление очередью опроса"), AccessRightScope(AccessRightScope.Poll)]
        PollQueueControl,

        /// <summary>
        /// Просмотр сеансов опроса
        /// </summary>
        [Description("Просмотр сеансов опроса"), AccessRightScope(AccessRightScope.Poll)]
        ViewPollSession,

        /// <summary>
        /// Ручной опрос
        /// </summary>
        [Description("Ручной опрос"), AccessRightScope(AccessRightScope.Poll)]
        ManualPoll,

        /// <summary>
        /// Удаленное управление оборудованием
        /// </summary>
        [Description("Удаленное управление оборудованием"), AccessRightScope(AccessRightScope.Poll)]
        RemoteConsole,

        /// <summary>
        /// Просмотр нештатных ситуаций
        /// </summary>
        [Description("Просмотр нештатных ситуаций"), AccessRightScope(AccessRightScope.Read)]
        ViewIncident,

        /// <summary>
        /// Просмотр мнемосхем
        /// </summary>
        [Description("Просмотр мнемосхем"), AccessRightScope(AccessRightScope.Read)]
        ViewMap,

        /// <summary>
        /// Удаление готовых отчетов
        /// </summary>
        [Description("Удаление готовых отчетов"), AccessRightScope(AccessRightScope.EditObjects)]
        DeletePreparedReport,

        /// <summary>
        /// Редактирование режимов обслуживания
        /// </summary>
        [Description("Редактирование режимов обслуживания"), AccessRightScope(AccessRightScope.EditObjects)]
        EditServicingStatuses,

        /// <summary>
        /// Удаление объектов учёта
        /// </summary>
        [Description("Удаление объектов учёта"), AccessRightScope(AccessRightScope.EditObjects)]
        DeleteNode,

        /// <summary>
        /// Удаление точек учета
        /// </summary>
        [Description("Удаление точек учета"), AccessRightScope(AccessRightScope.EditObjects)]
        DeleteMeasurePoint,

        /// <summary>
        /// Удаление помещений
        /// </summary>
        [Description("Удаление помещений"), AccessRightScope(AccessRightScope.EditObjects)]
        DeleteRoom,

        /// <summary>
        /// Удаления оборудования
        /// </summary>
        [Description("Удаления оборудования"), AccessRightScope(AccessRightScope.EditObjects)]
        DeleteEquipment,

        /// <summary>
        /// Просмотр всех работ на своих объектах
        /// </summary>
        [Description("Просмотр всех работ на своих объектах"), AccessRightScope(AccessRightScope.Read)]
        ViewAccountNodeJob,

        /// <summary>
        /// Ручное создание нештатных ситуаций
        /// </summary>
        [Description("Ручное создание нештатных ситуаций"), AccessRightScope(AccessRightScope.EditData)]
        CreateIncident,

        /// <summary>
        /// Изменение состояния работы
        /// </summary>
        [Description("Изменение состояния работы"), AccessRightScope(AccessRightScope.EditObjects)]
        ChangeNodeJobState,

        /// <summary>
        /// Редактирование профилей сводного монитора текущих
        /// </summary>
        [Description("Редактирование профилей сводного монитора текущих"), AccessRightScope(AccessRightScope.EditObjects)]
        EditScmProfile,

        /// <summary>
        /// Одобрение отчётных документов
        /// </summary>
        [Description("Одобрение отчётных документов"), AccessRightScope(AccessRightScope.EditObjects)]
        ApproveReportDocument,

        /// <summary>
        /// Редактирование ответственного лица объекта.
        /// </summary>
        [Description("Редактирование ответственного лица объекта."), AccessRightScope(AccessRightScope.EditObjects)]
        EditResponsiblePerson,

        /// <summary>
        /// Редактирование дополнительных атрибутов.
        /// </summary>
        [Description("Редактирование дополнительных атрибутов."), AccessRightScope(AccessRightScope.EditObjects)]
        EditCustomAttributes
    }
}
