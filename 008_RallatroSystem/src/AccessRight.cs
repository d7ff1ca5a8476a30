namespace Rallatro.Administration
{
    /// <summary>
    /// Права доступа к функциональным узлам.
    /// </summary>
    public enum AccessRight
    {
        /// <summary>
        /// Пустое право.
        /// </summary>
        None = 0,

        /// <summary>
        /// Ведение объектов учета.
        /// </summary>
        EditNode = 1,

        /// <summary>
        /// Управление системными настройками.
        /// </summary>
        EditSystemParameters = 2,

        /// <summary>
        /// Просмотр данных.
        /// </summary>
        ViewData = 3,

        /// <summary>
        /// Печать отчетов.
        /// </summary>
        PrintReport = 4,

        /// <summary>
        /// Ведение списка ЭО.
        /// </summary>
        EditSupplier = 5,

        /// <summary>
        /// Просмотр параметров контроллеров.
        /// </summary>
        ViewDeviceConfig = 6,

        /// <summary>
        /// Личный кабинет жильца
        /// </summary>
        TenantOffice = 7,

        /// <summary>
        /// Ведение шаблонов отчетов
        /// </summary>
        EditReport = 8,

        /// <summary>
        /// Управление настройками шаблонов отчетов
        /// </summary>
        SetupReport = 9,

        /// <summary>
        /// Добавление новых активационных ключей
        /// </summary>
        Activation = 10,

        /// <summary>
        /// Просмотр журнала событий устройств
        /// </summary>
        ViewDeviceEvents = 12,

        /// <summary>
        /// Ручной ввод показаний
        /// </summary>
        ManualInputCounterTotals = 13,

        /// <summary>
        /// Ведение данных наружной температуры
        /// </summary>
        EditOutdoorTemperature = 14,
        /// <summary>
        /// Управление типами контроллеров
        /// </summary>

        EditEquipmentModel = 15,
        /// <summary>
        /// Ведение списка квартир
        /// </summary>
        EditRoom = 17,

        /// <summary>
        /// Доступ к модулю "Нормы потребления".
        /// </summary>
        ConsumptionAnalysis = 18,

        /// <summary>
        /// Доступ к модулю "Договора".
        /// </summary>
        ContractAnalysis = 19,

        /// <summary>
        /// Ведение заданий по формированию отчетов.
        /// </summary>
        EditReportGeneratingTask = 20,

        /// <summary>
        /// Доступ к модулю "График температур".
        /// </summary>
        TemperatureChart = 21,
        /// <summary>
        /// Доступ к модулю "Характеристики дома".
        /// </summary>
        HouseSummary = 22,
        /// <summary>
        /// Разрыв GPRS-соединения с котроллером
        /// </summary>
        DisconnectGprsController = 23,

        /// <summary>
        /// Доступ к модулю "Баланс по жилым домам".
        /// </summary>
        HouseBalance = 24,
        /// <summary>
        /// Ведение параметров контроллеров.
        /// </summary>
        EditDevice = 25,
        /// <summary>
        /// Просмотр недоведенной информации по объектам учета
        /// </summary>
        BrowseNonPublicNodeFile = 26,
        /// <summary>
        /// Формирование XML магнитного носителя
        /// </summary>
        ExportToXml80020 = 27,


        /// <summary>
        /// Ведение параметров портов опроса.
        /// </summary>
        EditPollPort = 28,

        /// <summary>
        /// Ведение параметров сервисных групп
        /// </summary>
        EditServiceman = 29,

        /// <summary>
        /// Сохранение информации в базе данных
        /// </summary>
        SaveData = 30,

        /// <summary>
        /// Ведение параметров инспекторов
        /// </summary>
        EditInspector = 31,

        /// <summary>
        /// Редактурирование анонсов
        /// </summary>
        EditAnnouncement = 32,

        /// <summary>
        /// Просмотр статистики GSM оборудования
        /// </summary>
        ViewGsmStatistics = 33,

        /// <summary>
        /// Просмотр статистики концентратора
        /// </summary>
        ViewControllersStatistics = 34,

        /// <summary>
        /// Звонок на контроллер и опрос
        /// </summary>
        CallGprsController = 35,
        /// <summary>
        /// Ведение Балансовых групп
        /// </summary>
        EditBalanceGroup = 36,
        /// <summary>
        /// Ведение Работ
        /// </summary>
        EditNodeJob = 37,
    }
}
