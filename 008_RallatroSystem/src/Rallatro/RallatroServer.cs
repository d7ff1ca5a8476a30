using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.SignalR.Client;
using Rallatro.Administration;
using Rallatro.Analysis;
using Rallatro.Common;
using Rallatro.Communal;
using Rallatro.Core;
using Rallatro.Core.ServicingStatus;
using Rallatro.Data;
using Rallatro.Data.PollState;
using Rallatro.Diag;
using Rallatro.Divisions;
using Rallatro.Http;
using Rallatro.Http.Api;
using Rallatro.Interop;
using Rallatro.Inventory.Files;
using Rallatro.Networking;
using Rallatro.Poll;
using Rallatro.Utils;
using License = Rallatro.Administration.License;

namespace Rallatro
{
    /// <summary>
    /// Сервер Rallatro: подключение, вход и выход пользователя, права доступа, рассылки сервера
    /// и менеджеры объектов (объекты учета, точки учета, оборудование, учетные записи и т.д.).
    /// </summary>
    /// <remarks>
    /// Подключение выполняется методом <see cref="ConnectAsync(Uri, AuthenticationInfo, ProxySettings, CancellationToken)"/>,
    /// отключение - <see cref="DisconnectAsync(int, bool)"/>. Менеджеры создаются при первом обращении.
    /// </remarks>
    public sealed class RallatroServer : IDisposable
    {
        /// <summary>
        /// Время ожидания ответа сервера по умолчанию, в секундах.
        /// </summary>
        public const int DefaultTimeoutSeconds = 30;

        /// <summary>
        /// Время ожидания завершения сеанса при отключении по умолчанию, в миллисекундах.
        /// </summary>
        public const int DefaultLogoutTimeout = 5000;

        private readonly object _sync = new object();
        private readonly ServerNotificationManager _notifications;
        private readonly Dictionary<Type, object> _managers = new Dictionary<Type, object>();
        private UserSessionInternal _session;
        private UserSessionInternal _closingSession;
        private DisconnectionCode _closingCode;
        private HashSet<AccessRight> _permissions = new HashSet<AccessRight>();
        private int _defaultRequestTimeout = DefaultTimeoutSeconds;

        /// <summary>
        /// Происходит при разрыве соединения с сервером или после выхода пользователя.
        /// </summary>
        public event EventHandler<ServerDisconnectedEventArgs> Disconnected;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="RallatroServer"/>.
        /// </summary>
        /// <param name="applicationName">Имя приложения, сообщаемое серверу при входе (например, "Desktop").</param>
        public RallatroServer(string applicationName = "SDK")
        {
            ApplicationName = applicationName ?? throw new ArgumentNullException(nameof(applicationName));
            _notifications = new ServerNotificationManager(this);
        }

        #region Сеанс

        /// <summary>
        /// Возвращает имя приложения, сообщаемое серверу при входе.
        /// </summary>
        public string ApplicationName { get; }

        /// <summary>
        /// Возвращает адрес сервера, к которому выполнено подключение.
        /// </summary>
        public Uri ServerUri { get; private set; }

        /// <summary>
        /// Возвращает или задает время ожидания ответа сервера в секундах.
        /// </summary>
        public int DefaultRequestTimeout
        {
            get => _defaultRequestTimeout;
            set
            {
                if (value <= 0) { throw new ArgumentOutOfRangeException(nameof(value)); }
                _defaultRequestTimeout = value;
                if (_session != null) { _session.RequestTimeout = TimeSpan.FromSeconds(value); }
            }
        }

        /// <summary>
        /// Возвращает или задает объект, через который вызываются обработчики рассылок сервера (null - вызов в потоке рассылки).
        /// </summary>
        public ISynchronizeInvoke SynchronizeInvoke { get; set; }

        /// <summary>
        /// Возвращает HTTP-клиент REST API сервера текущего сеанса.
        /// </summary>
        public RestClient RestClient => _session?.Client ?? throw new NoConnectionException();

        internal HubConnection ServerHub => _session?.ServerHub;

        /// <summary>
        /// Возвращает значение, показывающее, выполнен ли вход на сервер.
        /// </summary>
        public bool IsConnected => _session != null && _session.IsCreated;

        /// <summary>
        /// Возвращает версию серверной части.
        /// </summary>
        public VersionInformation Version { get; private set; }

        /// <summary>
        /// Возвращает разницу часов сервера и клиента (время сервера минус время клиента).
        /// </summary>
        public TimeSpan TimeDifference { get; private set; }

        /// <summary>
        /// Возвращает сведения о лицензии сервера.
        /// </summary>
        public License License { get; private set; }

        /// <summary>
        /// Возвращает маркер восстановления сеанса, выданный сервером при входе.
        /// </summary>
        public string SessionToken { get; private set; }

        /// <summary>
        /// Возвращает идентификатор сеанса пользователя (подключения к концентратору сервера).
        /// </summary>
        public string UserSessionId { get; private set; }

        /// <summary>
        /// Подключается к серверу и выполняет вход пользователя.
        /// </summary>
        /// <param name="serverUri">Адрес сервера (например, http://127.0.0.1:5000/).</param>
        /// <param name="authInfo">Данные для входа: имя и пароль, маркер сеанса или учетная запись Windows.</param>
        /// <param name="proxy">Параметры прокси-сервера или null.</param>
        /// <param name="cancellationToken">Маркер отмены.</param>
        /// <returns>
        /// <see cref="ServerConnectSuccessResult"/> после входа или <see cref="ServerMultifactorRequiredResult"/>,
        /// если сервер требует одноразовый пароль (его передают в <see cref="BasicAuthenticationInfo.Code"/> при повторном вызове).
        /// </returns>
        public async Task<ServerConnectResult> ConnectAsync(Uri serverUri, AuthenticationInfo authInfo, ProxySettings proxy = null,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            if (serverUri == null) { throw new ArgumentNullException(nameof(serverUri)); }
            if (authInfo == null) { throw new ArgumentNullException(nameof(authInfo)); }
            if (IsConnected) { throw new InvalidOperationException(Properties.Messages.RallatroServer_Error_AlreadyConnected); }

            var session = new UserSessionInternal(ApplicationName);
            session.RequestTimeout = TimeSpan.FromSeconds(DefaultRequestTimeout);
            session.CreateConnection(serverUri, proxy, null);

            UserSessionResult result;
            try
            {
                result = await session.LoginAsync(authInfo, cancellationToken).ConfigureAwait(false);
            }
            catch
            {
                session.Dispose();
                throw;
            }

            if (result is UserSessionMultifactorRequired multifactor)
            {
                session.Dispose();
                return new ServerMultifactorRequiredResult(multifactor.NextPasswordAt);
            }

            var info = (UserSessionInformation)result;
            session.NotificationReceived += Session_NotificationReceived;
            session.Closed += Session_Closed;
            session.Reconnected += Session_Reconnected;

            lock (_sync)
            {
                _session = session;
                ServerUri = serverUri;
                SessionToken = info.RestoreSessionToken?.Token;
                UserSessionId = info.UserSessionId;
                _permissions = new HashSet<AccessRight>(info.Permissions ?? new AccessRight[0]);
            }

            try
            {
                await OnLoggedInAsync(info).ConfigureAwait(false);
            }
            catch
            {
                await DisconnectAsync(DefaultLogoutTimeout, false).ConfigureAwait(false);
                throw;
            }

            return new ServerConnectSuccessResult(info.RestoreSessionToken?.Token, info.RestoreSessionToken?.ExpirationDate ?? DateTime.MaxValue);
        }

        /// <summary>
        /// Действия после входа: текущая учетная запись, часовые пояса, территория по умолчанию, лицензия,
        /// версия и часы сервера, восстановление подписок на рассылки.
        /// </summary>
        private async Task OnLoggedInAsync(UserSessionInformation info)
        {
            var login = new LoginClient(RestClient);

            var current = await login.GetCurrentLoginAsync(RallatroRuntime.Version.Version.ToString()).ConfigureAwait(false);
            Accounts.SetCurrent(Accounts.AccountObjectToAccount(current.Account));

            var extra = await login.GetLoginExtraInfoAsync().ConfigureAwait(false);
            if (extra.TimeZones != null)
            {
                TimeZones.SetTimeZones(extra.TimeZones.Select(x => new RallatroTimeZone(x.Offset, x.Title)).ToArray());
                TimeZones.SetLocal(extra.LocalTimeZoneOffset);
            }
            if (extra.DefaultTerritory != null)
            {
                Territories.DefaultTerritory = new Territory(extra.DefaultTerritory, this);
            }
            var lic = extra.License;
            if (lic != null)
            {
                License = new License(lic.LicenseType, lic.LicenseNumber ?? string.Empty, lic.NodeLicenseCount, lic.CommunalPollLicenseCount,
                    lic.NodeUsed, lic.CommunalPollUsed, lic.ExpireDate, lic.SubscriptionExpireDate, lic.ActivationDate, lic.Owner, this);
            }

            var serverInfo = await new ServerInfoClient(RestClient).GetServerInfoAsync().ConfigureAwait(false);
            System.Version version;
            if (!System.Version.TryParse(serverInfo.FullVersion ?? serverInfo.Version ?? string.Empty, out version))
            {
                version = new System.Version(0, 0, 0, 0);
            }
            Version = new VersionInformation(serverInfo.Type ?? string.Empty, version);
            TimeDifference = serverInfo.ServerTime == default(DateTime) ? TimeSpan.Zero : serverInfo.ServerTime.ToUniversalTime() - DateTime.UtcNow;

            await _notifications.RestoreSubscriptions().ConfigureAwait(false);
        }

        /// <summary>
        /// Завершает сеанс и отключается от сервера.
        /// </summary>
        /// <param name="timeout">Время ожидания завершения сеанса сервером, в миллисекундах.</param>
        /// <param name="removeToken">Удалить на сервере маркер сеанса (после этого сеанс нельзя восстановить по маркеру).</param>
        /// <returns>Задача, представляющая выполняемую асинхронную операцию.</returns>
        public async Task DisconnectAsync(int timeout, bool removeToken)
        {
            UserSessionInternal session;
            lock (_sync)
            {
                session = _session;
                _closingSession = session;
                _closingCode = DisconnectionCode.Normal;
            }
            if (session == null)
            {
                return;
            }

            try
            {
                await session.CloseAsync(timeout, removeToken).ConfigureAwait(false);
                if (session.IsCreated)
                {
                    session.CloseForce();
                }
            }
            finally
            {
                lock (_sync)
                {
                    _closingSession = null;
                }
                ReleaseSession(session, null, _closingCode);
            }
        }

        /// <summary>
        /// Завершает сеанс с удалением маркера и отключается от сервера.
        /// </summary>
        /// <returns>Задача, представляющая выполняемую асинхронную операцию.</returns>
        public Task DisconnectAsync() => DisconnectAsync(DefaultLogoutTimeout, true);

        private void Session_Closed(Exception exception, DisconnectionCode code)
        {
            UserSessionInternal session;
            lock (_sync)
            {
                session = _session;
                // Сеанс, который завершает DisconnectAsync, освобождается после его CloseAsync: до этого сеанс пользуется своими ресурсами.
                if (session != null && session == _closingSession)
                {
                    _closingCode = code;
                    return;
                }
            }
            if (session != null)
            {
                ReleaseSession(session, exception, code);
            }
        }

        private void ReleaseSession(UserSessionInternal session, Exception exception, DisconnectionCode code)
        {
            lock (_sync)
            {
                if (_session != session)
                {
                    return;
                }
                _session = null;
                _permissions = new HashSet<AccessRight>();
                UserSessionId = null;
            }
            session.NotificationReceived -= Session_NotificationReceived;
            session.Closed -= Session_Closed;
            session.Reconnected -= Session_Reconnected;
            session.Dispose();
            TimeZones.Clear();

            Disconnected?.Invoke(this, new ServerDisconnectedEventArgs(exception, code));
        }

        private Task Session_Reconnected(string connectionId)
        {
            UserSessionId = connectionId;
            return _notifications.RestoreSubscriptions();
        }

        private void Session_NotificationReceived(Operation operation, EntityType entityType, int entityId, string jsonData)
        {
            _notifications.OnNotificationReceived(operation, entityType, entityId, jsonData);
        }

        /// <summary>
        /// Отключается от сервера, не дожидаясь завершения сеанса.
        /// </summary>
        public void Dispose()
        {
            UserSessionInternal session;
            lock (_sync)
            {
                session = _session;
            }
            if (session != null)
            {
                session.CloseForce();
                ReleaseSession(session, null, DisconnectionCode.Normal);
            }
        }

        #endregion

        #region Права доступа

        /// <summary>
        /// Проверяет, предоставлено ли текущему пользователю право доступа.
        /// </summary>
        /// <param name="right">Право доступа.</param>
        /// <returns>true, если право предоставлено; иначе false.</returns>
        public bool IsPermissionGranted(AccessRight right)
        {
            lock (_sync)
            {
                return _permissions.Contains(right);
            }
        }

        /// <summary>
        /// Проверяет, предоставлено ли текущему пользователю право доступа, и выбрасывает исключение, если нет.
        /// </summary>
        /// <param name="right">Право доступа.</param>
        /// <exception cref="PermissionDeniedException">Право не предоставлено.</exception>
        public void AssertGranted(AccessRight right)
        {
            if (!IsPermissionGranted(right))
            {
                throw new PermissionDeniedException($"Текущему пользователю не предоставлено право \"{right.GetDescription()}\".");
            }
        }

        #endregion

        #region Рассылки сервера

        /// <summary>
        /// Подписывается на рассылку сервера.
        /// </summary>
        /// <param name="operation">Операция рассылки.</param>
        /// <param name="entityType">Тип сущности.</param>
        /// <param name="entityId">Идентификатор сущности или -1 для всех сущностей типа.</param>
        /// <param name="handler">Обработчик данных рассылки (JSON).</param>
        /// <returns>Запись подписки, по которой ее можно снять.</returns>
        public NotificationEntry AddNotification(Operation operation, EntityType entityType, int entityId, NotificationHandler handler)
        {
            return _notifications.Add((int)operation, (int)entityType, entityId, handler);
        }

        /// <summary>
        /// Подписывается на рассылку сервера с данными указанного типа.
        /// </summary>
        /// <typeparam name="TData">Тип данных рассылки.</typeparam>
        /// <param name="operation">Операция рассылки.</param>
        /// <param name="entityType">Тип сущности.</param>
        /// <param name="entityId">Идентификатор сущности или -1 для всех сущностей типа.</param>
        /// <param name="handler">Обработчик данных рассылки.</param>
        /// <returns>Запись подписки, по которой ее можно снять.</returns>
        public NotificationEntry AddNotification<TData>(Operation operation, EntityType entityType, int entityId, Action<TData> handler)
        {
            return _notifications.Add(operation, entityType, entityId, handler);
        }

        /// <summary>
        /// Подписывается на рассылку сервера, не связанную с отдельной сущностью, с данными указанного типа.
        /// </summary>
        /// <typeparam name="TData">Тип данных рассылки.</typeparam>
        /// <param name="operation">Операция рассылки.</param>
        /// <param name="handler">Обработчик данных рассылки.</param>
        /// <returns>Запись подписки, по которой ее можно снять.</returns>
        public NotificationEntry AddNotification<TData>(Operation operation, Action<TData> handler)
        {
            return AddNotification(operation, EntityType.Empty, -1, handler);
        }

        /// <summary>
        /// Подписывается на рассылку об изменении сущностей указанного типа.
        /// </summary>
        /// <typeparam name="TEntity">Тип сущности.</typeparam>
        /// <param name="entityType">Тип сущности.</param>
        /// <param name="entityId">Идентификатор сущности или -1 для всех сущностей типа.</param>
        /// <param name="handler">Обработчик: операция, идентификатор и сущность после изменения.</param>
        /// <returns>Запись подписки, по которой ее можно снять.</returns>
        public NotificationEntry AddEntityChanged<TEntity>(EntityType entityType, int entityId, Action<EntityOperationType, int, TEntity> handler)
        {
            return _notifications.AddEntityChanged(entityType, entityId, handler);
        }

        /// <summary>
        /// Снимает подписку на рассылку сервера.
        /// </summary>
        /// <param name="entry">Запись подписки.</param>
        /// <returns>Задача, представляющая выполняемую асинхронную операцию.</returns>
        public Task RemoveNotification(NotificationEntry entry)
        {
            return entry == null ? Task.CompletedTask : _notifications.Remove(entry);
        }

        /// <summary>
        /// Снимает все подписки с указанным обработчиком.
        /// </summary>
        /// <param name="handler">Обработчик данных рассылки.</param>
        /// <returns>Задача, представляющая выполняемую асинхронную операцию.</returns>
        public Task RemoveNotification(NotificationHandler handler)
        {
            return _notifications.Remove(handler);
        }

        #endregion

        #region Менеджеры

        private T GetManager<T>(Func<T> create) where T : class
        {
            lock (_managers)
            {
                if (!_managers.TryGetValue(typeof(T), out object manager))
                {
                    manager = create();
                    _managers.Add(typeof(T), manager);
                }
                return (T)manager;
            }
        }

        /// <summary>Объекты учета.</summary>
        public NodeManager Nodes => GetManager(() => new NodeManager(this));

        /// <summary>Группы объектов учета.</summary>
        public NodeGroupManager NodeGroups => GetManager(() => new NodeGroupManager(this));

        /// <summary>Точки учета.</summary>
        public MeasurePointManager MeasurePoints => GetManager(() => new MeasurePointManager(this));

        /// <summary>Оборудование.</summary>
        public EquipmentManager Equipment => GetManager(() => new EquipmentManager(this));

        /// <summary>Режимы обслуживания.</summary>
        public ServicingStatusManager ServicingStatus => GetManager(() => new ServicingStatusManager(this));

        /// <summary>Учетные записи.</summary>
        public AccountManager Accounts => GetManager(() => new AccountManager(this));

        /// <summary>Журнал действий учетных записей.</summary>
        public AccountLogManager AccountLog => GetManager(() => new AccountLogManager(this));

        /// <summary>Помещения.</summary>
        public RoomManager Rooms => GetManager(() => new RoomManager(this));

        /// <summary>Коммунальный учет (дома).</summary>
        public CommunalManager Communal => GetManager(() => new CommunalManager(this));

        /// <summary>Обслуживающие организации.</summary>
        public ServiceCompanyManager ServiceCompanies => GetManager(() => new ServiceCompanyManager(this));

        /// <summary>Поставщики ресурсов.</summary>
        public SupplierManager Suppliers => GetManager(() => new SupplierManager(this));

        /// <summary>Потребители.</summary>
        public CustomerManager Customers => GetManager(() => new CustomerManager(this));

        /// <summary>Инспекторы.</summary>
        public InspectorManager Inspectors => GetManager(() => new InspectorManager(this));

        /// <summary>Территории.</summary>
        public TerritoryManager Territories => GetManager(() => new TerritoryManager(this));

        /// <summary>Часовые пояса сервера.</summary>
        public RallatroTimeZoneManager TimeZones => GetManager(() => new RallatroTimeZoneManager(this));

        /// <summary>Дополнительные атрибуты.</summary>
        public CustomAttributeManager CustomAttributes => GetManager(() => new CustomAttributeManager(this));

        /// <summary>Подразделения.</summary>
        public DivisionManager Divisions => GetManager(() => new DivisionManager(this));

        /// <summary>Файлы.</summary>
        public FileManager Files => GetManager(() => new FileManager(this));

        /// <summary>Порты опроса.</summary>
        public PollPortManager PollPorts => GetManager(() => new PollPortManager(this));

        /// <summary>Сеансы опроса.</summary>
        public PollSessionManager PollSessions => GetManager(() => new PollSessionManager(this));

        /// <summary>Управление опросом (карточки опроса).</summary>
        public PollManager Poll => GetManager(() => new PollManager(this));

        /// <summary>Состояние данных опроса.</summary>
        public PollStateManager PollState => GetManager(() => new PollStateManager(this));

        /// <summary>Нештатные ситуации.</summary>
        public IncidentManager Incidents => GetManager(() => new IncidentManager(this));

        /// <summary>Работы на объектах учета.</summary>
        public NodeJobManager NodeJobs => GetManager(() => new NodeJobManager(this));

        /// <summary>Задания формирования отчетов.</summary>
        public ReportGeneratingTaskManager ReportGeneratingTasks => GetManager(() => new ReportGeneratingTaskManager(this));

        /// <summary>Балансовые группы.</summary>
        public BalanceGroupManager BalanceGroups => GetManager(() => new BalanceGroupManager(this));

        /// <summary>Температурный график.</summary>
        internal TemperatureChart TemperatureChart => GetManager(() => new TemperatureChart(this));

        /// <summary>Анализ договорных величин.</summary>
        internal ContractAnalysis ContractAnalysis => GetManager(() => new ContractAnalysis(this));

        /// <summary>Объявления.</summary>
        public AnnouncementManager Announcements => GetManager(() => new AnnouncementManager(this));

        /// <summary>Системные параметры.</summary>
        public SystemParametersManager SystemParameters => GetManager(() => new SystemParametersManager(this));

        /// <summary>Импорт и экспорт данных.</summary>
        public ServerData Data => GetManager(() => new ServerData(this));

        /// <summary>Очередь сообщений.</summary>
        public MessageManager Messages => GetManager(() => new MessageManager(this));

        /// <summary>Системный журнал.</summary>
        public SystemLog SystemLog => GetManager(() => new SystemLog(this));

        /// <summary>Тарифные расписания.</summary>
        public TariffScheduleManager TariffSchedules => GetManager(() => new TariffScheduleManager(this));

        /// <summary>Уведомления пользователя.</summary>
        public NotificationCenter Notifications => GetManager(() => new NotificationCenter(this));

        /// <summary>Температура наружного воздуха.</summary>
        public OutdoorTemperature OutdoorTemperature => GetManager(() => new OutdoorTemperature(this));

        /// <summary>Мониторинг суммарных текущих данных.</summary>
        public SummaryCurrentsMonitorManager SummaryCurrentsMonitor => GetManager(() => new SummaryCurrentsMonitorManager(this));

        /// <summary>База данных сервера (резервные копии).</summary>
        public Database Database => GetManager(() => new Database(this));

        #endregion
    }

    /// <summary>
    /// Данные события отключения от сервера.
    /// </summary>
    public class ServerDisconnectedEventArgs : EventArgs
    {
        /// <summary>
        /// Возвращает исключение, вызвавшее разрыв, или null при штатном отключении.
        /// </summary>
        public Exception Exception { get; }

        /// <summary>
        /// Возвращает код причины отключения.
        /// </summary>
        public DisconnectionCode Code { get; }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="ServerDisconnectedEventArgs"/>.
        /// </summary>
        /// <param name="exception">Исключение, вызвавшее разрыв.</param>
        /// <param name="code">Код причины отключения.</param>
        public ServerDisconnectedEventArgs(Exception exception, DisconnectionCode code)
        {
            Exception = exception;
            Code = code;
        }
    }
}
