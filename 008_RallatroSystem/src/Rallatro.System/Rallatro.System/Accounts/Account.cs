using System;
using System.Linq;
using System.Threading.Tasks;
using Rallatro.Divisions;
using Rallatro.Http.Api;
using Rallatro.Interop;
using Rallatro.Models;
using Rallatro.Security;
using Rallatro.Communal;
using Rallatro.Core;

namespace Rallatro.Administration
{
    /// <summary>
    /// Учетная запись
    /// </summary>
    public class Account : AccountBase, IDivisionMember
    {
        /// <summary>
        /// Максимальная длина имени учетной записи
        /// </summary>
        public const int MaxLoginLength = 30;

        /// <summary>
        /// Typed view of the same object that AccountBase holds as PublicAccount. Both constructors
        /// point the two properties at one instance, so writes through either one are seen by the
        /// other.
        /// </summary>
        internal Models.Account Model { get; private set; }

        /// <summary>
        /// Получает значение, указывающее, есть ли несохраненные изменения в атрибутах записи.
        /// </summary>
        public override bool IsModified
        {
            // Changes made through AllowedEntities count as changes to the account. A null
            // AllowedEntities counts as unmodified rather than throwing.
            get { return base.IsModified || (AllowedEntities?.IsModified ?? false); }
        }

        /// <summary>
        /// Возвращает разрешенные объекты учетной записи
        /// </summary>
        public Security.TrusteeAllowedEntities AllowedEntities { get; internal set; }

        /// <summary>
        /// Возвращает или задает имя пользователя
        /// </summary>
        public string Login
        {
            // Setters in this class write straight into Model and then record the property name.
            // This setter does not check MaxLoginLength. Null and empty logins are rejected only
            // by the loading constructor.
            get { return Model.Login; }
            set
            {
                Model.Login = value;
                SetModified(nameof(Login));
            }
        }

        AccountGroupCollection groups;
        /// <summary>
        /// Возвращает или задает групы, к которым принадлежит учетная запись
        /// </summary>
        public AccountGroupCollection Groups
        {
            get { return groups; }
            // Null is rejected, but no constructor here assigns Groups, so it stays null until
            // set. IsMemberOf needs it to be assigned first.
            internal set { groups = value ?? throw new ArgumentNullException(nameof(value)); }
        }

        /// <summary>
        /// Возвращает или задает параметр, указывающий, учитывается ли ограничение соответствия разделов только рабочим полям данного пользователя
        /// </summary>
        public bool TenantOfficeOnly
        {
            get { return Model.TenantOfficeOnly; }
            set
            {
                Model.TenantOfficeOnly = value;
                SetModified(nameof(TenantOfficeOnly));
            }
        }

        /// <summary>
        /// Возвращает или задает начальную страницу для этой учетной записи
        /// </summary>
        public StartPage StartPage
        {
            get { return Model.StartPage; }
            set
            {
                Model.StartPage = value;
                SetModified(nameof(StartPage));
            }
        }

        /// <summary>
        /// Возвращает или задает значение, указывающее, разрешена ли смена пароля для этой учетной записи
        /// </summary>
        public bool DisablePasswordChange
        {
            get { return Model.DisablePasswordChange; }
            set
            {
                Model.DisablePasswordChange = value;
                SetModified(nameof(DisablePasswordChange));
            }
        }

        /// <summary>
        /// Возвращает или задает значение, указывающее, запрещен ли вход под этой учетной записью
        /// </summary>
        public bool IsDisabled
        {
            get { return Model.IsDisabled; }
            set
            {
                Model.IsDisabled = value;
                SetModified(nameof(IsDisabled));
            }
        }

        /// <summary>
        /// Возвращает или задает максимальное число одновременных обращений к серверу с одним именем пользователя
        /// </summary>
        [Obsolete("Количество сессий больше не обрабатывается. Свойство не используется.")]
        public byte MaxSessionCount
        {
            get
            {
                return Model.MaxSessionCount;
            }

            set
            {
                Model.MaxSessionCount = value;
                SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задает значение, указывающее,
        /// имеет ли учетная запись права администратора.
        /// Учетная запись, обладающая правами администратора,
        /// имеет доступ ко всем функциям системы.
        /// </summary>
        public bool IsAdmin
        {
            get { return Model.IsAdmin; }
            set
            {
                Model.IsAdmin = value;
                SetModified(nameof(IsAdmin));
            }
        }

        /// <summary>
        /// Возвращает или задает номер мобильного телефона владельца учетной записи. Используется в почтовых сообщениях и в SMS-сообщениях.
        /// </summary>
        public string MobilePhone
        {
            get { return Model.MobilePhone; }
            set
            {
                Model.MobilePhone = value;
                SetModified(nameof(MobilePhone));
            }
        }

        /// <summary>
        /// Возвращает или задает адрес электронной почты учетной записи. Используется для отправки почтовых сообщений.
        /// </summary>
        public string EMail
        {
            get { return Model.EMail; }
            set
            {
                Model.EMail = value;
                SetModified(nameof(EMail));
            }
        }

        /// <summary>
        /// Возвращает или задает адрес электронной почты учетной записи для уведомления с помощью SMS-сообщений
        /// </summary>
        public string SmsEMail
        {
            get { return Model.SmsEMail; }
            set
            {
                Model.SmsEMail = value;
                SetModified(nameof(SmsEMail));
            }
        }

        /// <summary>
        /// Возвращает или задает параметр, указывающий, использовать ли модем для отправки SMS. Если false, то используется email-шлюз оператора мобильной связи.
        /// </summary>
        public bool SendSmsViaModem
        {
            get { return Model.SendSmsViaModem; }
            set
            {
                Model.SendSmsViaModem = value;
                SetModified(nameof(SendSmsViaModem));
            }
        }

        /// <summary>
        /// Возвращает или задает время начала приема почтовых сообщений для пользователя. Должно быть меньше NotifyEndTime.
        /// </summary>
        public short NotifyStartTime
        {
            get { return Model.NotifyStartTime; }
            set
            {
                Model.NotifyStartTime = value;
                SetModified(nameof(NotifyStartTime));
            }
        }

        /// <summary>
        /// Возвращает или задает время окончания приема почтовых сообщений для пользователя. Должно быть больше NotifyStartTime.
        /// </summary>
        public short NotifyEndTime
        {
            get { return Model.NotifyEndTime; }
            set
            {
                Model.NotifyEndTime = value;
                SetModified(nameof(NotifyEndTime));
            }
        }

        /// <summary>
        /// Возвращает или задает параметр, указывающий, учитывается ли интервал времени для отправки почтовых сообщений
        /// </summary>
        public bool UseSendIntervalForEmail
        {
            get { return Model.UseSendIntervalForEmail; }
            set
            {
                Model.UseSendIntervalForEmail = value;
                SetModified(nameof(UseSendIntervalForEmail));
            }
        }

        /// <summary>
        /// Параметр, управляющий доступом к отчетам.
        /// Если true, учетная запись не привязана к группам уже существующих отчетов, 
        /// и права доступа будут автоматически добавлены для новых отчетов.
        /// </summary>

        [Obsolete("Свойство будет удалено в одном из следующих обновлений. Используйте AllowedEntities.AllowAllReports")]
        public bool AllowAllReports
        {
            // Reads and writes go through AllowedEntities. Both constructors create it, so this
            // property fails only if the internal setter later assigns null.
            get { return AllowedEntities.AllowAllReports; }
            set
            {
                AllowedEntities.AllowAllReports = value;
                SetModified(nameof(AllowAllReports));
            }
        }

        /// <summary>
        /// Параметр, управляющий доступом к схемам.
        /// Если true, учетная запись не привязана к группам уже существующих схем,
        /// и права доступа будут автоматически добавлены для новых схем.
        /// </summary>
        [Obsolete("Свойство будет удалено в одном из следующих обновлений. Используйте AllowedEntities.AllowAllDiagrams")]
        public bool AllowAllMaps
        {
            get { return AllowedEntities.AllowAllDiagrams; }
            set
            {
                AllowedEntities.AllowAllDiagrams = value;
            }
        }

        /// <summary>
        /// Возвращает или задает список систем доменов, на которые распространяется действия учетной записи
        /// </summary>
        public SystemType AllowedSystems
        {
            get { return Model.AllowedSystems; }
            set
            {
                Model.AllowedSystems = value;
                SetModified(nameof(AllowedSystems));
            }
        }

        /// <summary>
        /// Возвращает или задает дату, после которой учетная запись будет отключена. Если null или DateTime.MinValue - отключение выполняться не будет.
        /// </summary>
        public DateTime? ExpirationDate
        {
            // Stored as given. Per the summary, both null and DateTime.MinValue mean no disabling,
            // so callers may see either value for "never".
            get { return Model.ExpirationDate; }
            set
            {
                Model.ExpirationDate = value;
                SetModified(nameof(ExpirationDate));
            }
        }

        /// <summary>
        /// Возвращает или задает дату, с которой начинает работать учетная запись. Если null, до даты начала работы не актуально.
        /// </summary>
        public DateTime? DataStartDate
        {
            get { return Model.DataStartDate; }
            set
            {
                Model.DataStartDate = value;
                SetModified(nameof(DataStartDate));
            }
        }

        /// <summary>
        /// Возвращает или задает период неактивности пользователя в минутах, по истечении которого сессия становится недействительной. Если 0 - сессии не истекают.
        /// </summary>
        public int SessionTimeout
        {
            get { return Model.SessionTimeout; }
            set
            {
                Model.SessionTimeout = value;
                SetModified(nameof(SessionTimeout));
            }
        }

        /// <summary>
        /// Определяет, является ли список IP-адресов Допустимым или Недопустимым. Если true, то список - Допустимый.
        /// </summary>
        public bool IpAddressListMode
        {
            get { return Model.IpAddressListMode; }
            set
            {
                Model.IpAddressListMode = value;
                SetModified(nameof(IpAddressListMode));
            }
        }

        /// <summary>
        /// Kept next to Model rather than inside it. SaveCore copies only Model, the notification
        /// parameters and the allowed entities into the request.
        /// </summary>
        AccountIpAddress[] _ipList;
        /// <summary>
        /// IP-адрес
        /// </summary>
        public class AccountIpAddress
        {
            /// <summary>
            /// Идентификатор учетной записи, к которой привязан IP-адрес.
            /// </summary>
            public int AccountId { get; set; }
            /// <summary>
            /// Начало диапазона IP-адресов.
            /// </summary>
            public string StartIP { get; set; }
            /// <summary>
            /// Конец диапазона IP-адресов.
            /// </summary>
            public string EndIP { get; set; }
        }

        /// <summary>
        /// Возвращает или задает список IP-адресов, к которым привязана данная учетная запись.
        /// </summary>
        public AccountIpAddress[] IpList
        {
            get { return _ipList; }
            set
            {
                _ipList = value;
                SetModified(nameof(IpList));
            }
        }

        /// <summary>
        /// Возвращает дату установки пароля
        /// </summary>
        public DateTime PasswordSetDate
        {
            // The model holds a DateTimeOffset. The getter returns it in local time. In the
            // setter, the implicit conversion treats a UTC DateTime as offset zero and a Local or
            // Unspecified one as the machine's local offset. So 12:00 Unspecified at UTC+3 is
            // stored as 12:00+03:00.
            get { return Model.PasswordSetDate.LocalDateTime; }
            set
            {
                Model.PasswordSetDate = value;
                SetModified(nameof(PasswordSetDate));
            }
        }

        /// <summary>
        /// Возвращает время автоматического отключения учетной записи. Если null, учетная запись не будет отключена автоматически.
        /// </summary>
        public DateTime? DisablingDate
        {
            // A missing date stays null. A present one is converted to local time in the same way
            // as PasswordSetDate.
            get
            {
                var date = Model.DisablingDate;

                if (!date.HasValue)
                    return null;

                return date.Value.LocalDateTime;
            }
            set
            {
                // The same implicit DateTime-to-DateTimeOffset conversion applies here, and null
                // passes through unchanged.
                Model.DisablingDate = value;
                SetModified(nameof(DisablingDate));
            }
        }

        /// <summary>
        /// Возвращает время последнего входа в систему
        /// </summary>
        public DateTime? LastLoginDate
        {
            // Unlike PasswordSetDate and DisablingDate, this value is returned exactly as stored,
            // with no conversion to local time.
            get { return Model.LastLoginDate; }
            set
            {
                Model.LastLoginDate = value;
                SetModified(nameof(LastLoginDate));
            }
        }

        /// <summary>
        /// Возвращает или задает режим работы центра формирования отчетов
        /// </summary>
        public ReportPrintCenterMode ReportCenterFormMode
        {
            get { return Model.ReportCenterFormMode; }
            set
            {
                Model.ReportCenterFormMode = value;
                SetModified(nameof(ReportCenterFormMode));
            }
        }

        NotificationTypeParameters[] notificationParameters;
        /// <summary>
        /// Параметры уведомлений по типам
        /// </summary>
        public NotificationTypeParameters[] NotificationParameters
        {
            get { return notificationParameters; }
            set
            {
                notificationParameters = value;
                SetModified(nameof(NotificationParameters));
            }
        }

        /// <summary>
        /// Режимы аутентификации
        /// </summary>
        public AccountAuthenticationMode AuthenticationModes
        {
            get { return Model.AuthenticationModes; }
            set
            {
                Model.AuthenticationModes = value;
                SetModified(nameof(AuthenticationModes));
            }
        }

        /// <summary>
        /// SID привязанной учетной записи Windows. None, если пользователь не привязан.
        /// </summary>
        public string WindowsSid
        {
            get { return Model.WindowsSid; }
            set
            {
                Model.WindowsSid = value;
                SetModified(nameof(WindowsSid));
            }
        }

        /// <summary>
        /// Признак запрета входа в систему
        /// </summary>
        public bool LoginNotAllowed
        {
            get { return Model.LoginNotAllowed; }
            set
            {
                Model.LoginNotAllowed = value;
                SetModified(nameof(LoginNotAllowed));
            }
        }

        /// <summary>
        /// Отключение действия срока дейтствия пароля
        /// </summary>
        public bool PasswordDoesNotExpire
        {
            get { return Model.PasswordDoesNotExpire; }
            set
            {
                Model.PasswordDoesNotExpire = value;
                SetModified();
            }
        }

        /// <summary>
        /// Признак необходимости принудительной смены пароля
        /// </summary>
        public bool ForceChangePassword
        {
            get { return Model.ForceChangePassword; }
            set
            {
                Model.ForceChangePassword = value;
                SetModified();
            }
        }

        /// <summary>
        /// Признак использования одноразового пароля для текущей сессии
        /// </summary>
        public OneTimePasswordType OneTimePasswordType
        {
            get { return Model.OneTimePasswordType; }
            set
            {
                Model.OneTimePasswordType = value;
                SetModified();
            }
        }

        /// <summary>
        /// Идентификатор подразделения
        /// </summary>
        public int? DivisionId
        {
            // Read-only here. The cast always succeeds, because the same object is also assigned
            // to the base's PublicAccount property.
            get { return ((PublicAccount)Model).DivisionId; }
        }

        /// <summary>
        /// Параметры состояния учетной записи
        /// </summary>
        public Models.AccountStateParameters StateParameters
        {
            get { return Model.StateParametrs; }
            // Null is rejected, so StateParameters is never set to null through this property.
            set { Model.StateParametrs = value ?? throw new System.ArgumentNullException(nameof(value)); }
        }

        /// <summary>
        /// Constructor for an account not yet on the server. The contact fields start as empty
        /// strings rather than null, and MaxSessionCount starts at 1. Groups and IpList stay unset.
        /// </summary>
        internal Account(string login, string displayName, RallatroServer server)
            : base(server)
        {
            Model = new Models.Account
            {
                Login = login,
                DisplayName = displayName,
                Description = string.Empty,
                MobilePhone = string.Empty,
                EMail = string.Empty,
                SmsEMail = string.Empty,
                // Будет удалено
                #pragma warning disable 618
                MaxSessionCount = 1
                #pragma warning restore 618
            };
            // The base constructor for new records receives no model. Until this line runs, any
            // AccountBase member that touches Model fails.
            base.Model = Model;

            // An empty array instead of null, so a new account sends an empty notification list
            // when saved.
            notificationParameters = new NotificationTypeParameters[0];
            AllowedEntities = new Security.TrusteeAllowedEntities(Model, new Interop.TrusteeAllowedEntities());

            // The base constructor has already marked the record modified; this call marks it
            // again.
            SetModified();
        }

        /// <summary>
        /// Constructor for an account loaded from the server. The login must be non-null and
        /// non-empty. NotificationParameters stays null here, and SaveCore then sends an empty
        /// array.
        /// </summary>
        internal Account(Models.Account accountModel, RallatroServer server)
            : base(accountModel.Id, accountModel, server)
        {
            Model = accountModel;

            if (accountModel.Login == null)
                throw new ArgumentNullException(nameof(Login));

            if (accountModel.Login.Length == 0)
                ThrowHelper.ThrowEmptyValueException(nameof(Login));

            AllowedEntities = new Security.TrusteeAllowedEntities(Model, new Interop.TrusteeAllowedEntities());
        }

        internal Account(Models.Account accountModel, AccountIpAddress[] ipList, RallatroServer server)
            : this(accountModel, server)
        {
            IpList = ipList;
        }

        /// <summary>
        /// Проверяет, является ли эта учетная запись текущей
        /// </summary>
        /// <returns>true, если учетная запись текущая; в противном случае - false</returns>
        public bool IsCurrentAccount()
        {
            // Compares by Id only, not by reference. Server.Accounts.Current must be non-null.
            var c = Server.Accounts.Current;

            return this.Id == c.Id;
        }
        /// <summary>
        /// Проверяет, является ли эта учетная запись членом заданной системной группы учетных записей
        /// </summary>
        /// <param name='systemGroup'>Системная группа, членство в которой проверяется</param>
        /// <returns>true, если учетная запись является членом группы; в противном случае - false</returns>
        public bool IsMemberOf(SystemAccountGroup systemGroup)
        {
            // The enum value is used directly as a group id, so each SystemAccountGroup value has
            // to equal the id of its group.
            return IsMemberOf((int)systemGroup);
        }
        /// <summary>
        /// Проверяет, является ли эта учетная запись членом заданной группы учетных записей
        /// </summary>
        /// <param name='accountGroupId'>Идентификатор группы, членство в которой проверяется</param>
        /// <returns>true, если учетная запись является членом группы; в противном случае - false</returns>
        public bool IsMemberOf(int accountGroupId)
        {
            // Linear scan over Groups by Id; it throws if Groups has not been assigned.
            foreach (var t in Groups)
            {
                if (t.Id == accountGroupId)
                    return true;
            }

            return false;
        }


        /// <summary>
        /// Записывает данные учетной записи на сервер асинхронно
        /// </summary>
        /// <param name="options">Дополнительные параметры записи</param>
        /// <returns>Задача, представляющая выполняемую асинхронную операцию.</returns>
        public Task SaveAsync(SaveAccountOptions options)
        {
            return base.SaveAsync(options);
        }

        /// <summary>
        /// Check order: arguments first, then the EditAccount right. Model and the request are
        /// changed only after both pass.
        /// </summary>
        protected override Task<BaseSaveResponseParameters> SaveCore(SaveOptions options)
        {
            if (options == null)
                throw new ArgumentNullException(nameof(options));

            // Direct cast, so any SaveOptions that is not a SaveAccountOptions throws
            // InvalidCastException.
            var opt = (SaveAccountOptions)options;

            if (opt.RequestParameters == null)
                throw new ArgumentNullException(nameof(opt.RequestParameters));

            Server.AssertGranted(AccessRight.EditAccount);

            // Copies the record id into the model so that the request carries it.
            Model.Id = Id;
            opt.RequestParameters.Account = Model;

            // The request always carries an array. A null list is sent as an empty one.
            if (NotificationParameters == null)
            {
                opt.RequestParameters.NotificationParameters = new NotificationTypeModel[0];
            }
            else
            {
                opt.RequestParameters.NotificationParameters = NotificationParameters.Select(x => x.Model).ToArray();
            }

            // Unlike AccountGroup, allowed entities are sent on every save whether changed or not,
            // or as null when absent.
            opt.RequestParameters.AllowedEntities = AllowedEntities?.Model;

            var api = new AccountsClient(Client);

            // A new record is created on the server; an existing one is updated by Id.
            if (IsNewRecord)
            {
                return api.CreateAsync(opt.RequestParameters);
            }

            return api.UpdateAsync(Id, opt.RequestParameters);
        }

        protected internal override void ProcessSaveResponseData(BaseSaveResponseParameters response)
        {
            // Only a create returns an id worth keeping. Updates keep the id they already have.
            if (!IsNewRecord)
                return;

            Model.Id = response.Id;
        }

        protected override Task DeleteCore(bool force)
        {
            // Uses IsPermissionGranted with an explicit exception, where SaveCore uses
            // AssertGranted. Both check EditAccount.
            if (!Server.IsPermissionGranted(AccessRight.EditAccount))
                throw new PermissionDeniedException("Редактирование учетных записей запрещено для текущего пользователя.");

            return new AccountsClient(Client).DeleteAsync(Id);
        }

        /// <summary>
        /// Возвращает представление учетной записи в виде строки.
        /// </summary>
        public override string ToString()
        {
            // For example "Operator (op1)". This differs from AccountBase, which shows only the
            // display name.
            return $"{DisplayName} ({Login})";
        }
    }
}
