using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using Rallatro.Http.Inventory;
using Models = Rallatro.Models;
using Interop = Rallatro.Interop;

namespace Rallatro.Core
{
    /// <summary>
    /// Представляет обслуживающую организацию.
    /// </summary>
    public sealed class ServiceCompany : EditableRecord
    {
        /// <summary>
        /// Максимальная длина наименования обслуживающей организации.
        /// </summary>
        public const int MaxTitleLength = 200;
        /// <summary>
        /// Максимальная длина номера контактного телефона обслуживающей организации.
        /// </summary>
        public const int MaxPhoneLength = 200;
        /// <summary>
        /// Максимальная длина номера лицензии для деятельности обслуживающей организации.
        /// </summary>
        public const int MaxLicenseNumberLength = 100;
        /// <summary>
        /// Максимальная длина комментария обслуживающей организации.
        /// </summary>
        public const int MaxCommentLength = 1000;

        /// <summary>
        /// Backing state sent to the server on save. Property setters write into it directly, so
        /// SaveCore only has to copy in the serviceman list and the Id before sending.
        /// </summary>
        private readonly Models.ServiceCompany _model;

        /// <summary>
        /// Получает или задаёт наименование обслуживающей организации.
        /// </summary>
        public string Title
        {
            get
            {
                return _model.Title;
            }
            set
            {
                // A deleted record rejects every assignment, even a valid one. The model changes
                // only after all checks pass, so a rejected value leaves the old title in place.
                EnsureNotDeleted();
                if (value == null)
                    throw new ArgumentNullException("value");
                // Title is the only field here where an empty string is refused. Phone,
                // LicenseNumber and Comment accept it.
                if (value.Length == 0)
                    ThrowHelper.ThrowEmptyValueException("value");
                if (value.Length > MaxTitleLength)
                    throw new ArgumentException(string.Format("Длина наименования не может превышать {0} символов.", MaxTitleLength), "value");
                _model.Title = value;
                SetModified("Title");
            }
        }
        /// <summary>
        /// Получает или задаёт номер контактного телефона обслуживающей организации.
        /// </summary>
        public string Phone
        {
            get
            {
                return _model.Phone;
            }
            set
            {
                EnsureNotDeleted();
                if (value == null)
                    throw new ArgumentNullException("value");
                if (value.Length > MaxPhoneLength)
                    throw new ArgumentException(string.Format("Длина номера телефона не может превышать {0} символов.", MaxPhoneLength), "value");
                _model.Phone = value;
                SetModified("Phone");
            }
        }
        /// <summary>
        /// Получает или задаёт номер лицензии для деятельности обслуживающей организации.
        /// </summary>
        public string LicenseNumber
        {
            get
            {
                return _model.LicenseNumber;
            }
            set
            {
                EnsureNotDeleted();
                if (value == null)
                    throw new ArgumentNullException("value");
                if (value.Length > MaxLicenseNumberLength)
                    throw new ArgumentException(string.Format("Длина номера лицензии не может превышать {0} символов.", MaxLicenseNumberLength), "value");
                _model.LicenseNumber = value;
                SetModified("LicenseNumber");
            }
        }
        /// <summary>
        /// Получает или задаёт комментарий.
        /// </summary>
        public string Comment
        {
            get
            {
                return _model.Comment;
            }
            set
            {
                EnsureNotDeleted();
                if (value == null)
                    throw new ArgumentNullException("value");
                if (value.Length > MaxCommentLength)
                    throw new ArgumentException(string.Format("Длина комментария не может превышать {0} символов.", MaxCommentLength), "value");
                _model.Comment = value;
                SetModified("Comment");
            }
        }

        /// <summary>
        /// Возвращает коллекцию сервисменов, закреплённых за данной обслуживающей организацией.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Administration.AccountBase> ServicemanList { get; private set; }

        /// <summary>
        /// A null array gives an empty list, and the server is then not checked. A non-null array
        /// needs a server, because every account is wrapped with it.
        /// </summary>
        private void InitializeServicemanCollsection(Models.PublicAccount[] publicAccounts, RallatroServer server)
        {
            if (publicAccounts == null)
            {
                ServicemanList = new System.Collections.ObjectModel.ObservableCollection<Administration.AccountBase>();
            }
            else
            {
                if (server == null)
                    throw new ArgumentNullException("server");
                ServicemanList = new System.Collections.ObjectModel.ObservableCollection<Administration.AccountBase>(
                    publicAccounts.Select(x => new Administration.AccountBase(x.Id, x, server))
                );
            }
            // The handler is attached after the initial fill, so loading the list does not mark
            // the record modified. Later adds and removes do.
            this.ServicemanList.CollectionChanged += ServiceManIdList_CollectionChanged;
        }

        private void ServiceManIdList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            SetModified("ServicemanList");
        }

        /// <summary>
        /// A new record counts as modified as a whole. The title goes straight into the model, so
        /// the checks in the Title setter do not run for it.
        /// </summary>
        internal ServiceCompany(string title, RallatroServer server)
            : base(server)
        {
            _model = new Models.ServiceCompany
            {
                Title = title
            };
            InitializeServicemanCollsection(null, server);
            SetModified();
        }

        /// <summary>
        /// A record loaded from the server starts unmodified. A null ServicemanAccountList becomes
        /// an empty collection.
        /// </summary>
        internal ServiceCompany(Models.ServiceCompany model, RallatroServer server)
            : base(model.Id, server)
        {
            _model = model;
            InitializeServicemanCollsection(model.ServicemanAccountList, server);
        }

        protected override Task<Interop.BaseSaveResponseParameters> SaveCore(SaveOptions options)
        {
            // Rights are checked before the deleted state, so a user without edit rights gets
            // PermissionDeniedException even for a deleted record.
            if (!Server.ServiceCompanies.IsEditAllowed)
                throw new PermissionDeniedException("Редактирование обслуживающих организаций запрещено для текущего пользователя.");

            EnsureNotDeleted();

            // Edits to ServicemanList are not mirrored into the model as they happen. They are
            // copied into it here, at save time.
            _model.ServicemanAccountList = this.ServicemanList.Select(x => x.Model).ToArray();
            _model.Id = Id;
            // IsNewRecord decides between create and update. The model Id is refreshed from the
            // record first, so an update targets the right entity.
            if (IsNewRecord)
                return Client.CreateServiceCompany(_model);
            else
                return Client.UpdateServiceCompany(_model);
        }

        protected override Task DeleteCore(bool force)
        {
            if (!Server.ServiceCompanies.IsEditAllowed)
                throw new PermissionDeniedException("Редактирование обслуживающих организаций запрещено для текущего пользователя.");
            return Client.DeleteServiceCompany(Id);
        }

        /// <summary>
        /// Возвращает текстовое представление текущей обслуживающей организации.
        /// </summary>
        /// <returns>Текстовое представление текущей обслуживающей организации.</returns>
        public override string ToString()
        {
            return Title;
        }
    }

    /// <summary>
    /// Содержит данные о событии, возникающем после изменения данных обслуживающей организации.
    /// </summary>
    public class ServiceCompanyChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Возвращает вид операции, в результате которой была изменена обслуживающая организация.
        /// </summary>
        public Common.EntityOperationType Operation { get; private set; }
        /// <summary>
        /// Возвращает идентификатор обслуживающей организации, данные которой были изменены.
        /// </summary>
        public int ServiceCompanyId { get; private set; }
        /// <summary>
        /// Возвращает новое состояние измененного объекта обслуживающей организации.
        /// </summary>
        public ServiceCompany ServiceCompany { get; private set; }

        /// <summary>
        /// For a deletion the company object is null and only the identifier is set.
        /// </summary>
        internal ServiceCompanyChangedEventArgs(Common.EntityOperationType operation, int serviceCompanyId, ServiceCompany serviceCompany)
        {
            Operation = operation;
            ServiceCompanyId = serviceCompanyId;
            this.ServiceCompany = serviceCompany;
        }
    }

    /// <summary>
    /// Обеспечивает доступ к обслуживающим организациям и закрепленным за ними сервисменам.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Для отслеживания добавления, изменения или удаления обслуживающих организаций используется событие
    /// <see cref="ServiceCompanyChanged"/>.
    /// </para>
    /// <para>
    /// Новые обслуживающие организации создаются методом <see cref="NewServiceCompany"/> и должны быть
    /// дополнительно сохранены на сервере.
    /// </para>
    /// </remarks>
    public sealed class ServiceCompanyManager : ServerObject
    {
        /// <summary>
        /// Null means there are no subscribers. That is the point at which the server notification
        /// is registered or removed.
        /// </summary>
        private EventHandler<ServiceCompanyChangedEventArgs> serviceCompanyChanged;
        // Объект регистрации уведомления.
        private NotificationEntry _notification;

        /// <summary>
        /// Происходит при добавлении, изменении или удалении обслуживающей организации.
        /// </summary>
        public event EventHandler<ServiceCompanyChangedEventArgs> ServiceCompanyChanged
        {
            add
            {
                try
                {
                    // The server notification is registered only for the first subscriber. A
                    // registration failure is swallowed and the handler is still added.
                    if (serviceCompanyChanged == null)
                        _notification = Server.AddEntityChanged<Models.ServiceCompany>(Interop.EntityType.ServiceCompany, -1, ServiceCompanyChangedCallback);
                }
                catch { }
                serviceCompanyChanged += value;
            }
            remove
            {
                serviceCompanyChanged -= value;
                // The notification is released only once the last handler is gone. Errors on
                // release are ignored.
                if (serviceCompanyChanged == null)
                {
                    try
                    {
                        Server.RemoveNotification(_notification);
                    }
                    catch { }
                }
            }
        }

        private void ServiceCompanyChangedCallback(Common.EntityOperationType operation, int serviceCompanyId, Rallatro.Models.ServiceCompany serviceCompanyModel)
        {
            // Notifications are dropped when nobody listens or when the identifier is not
            // positive.
            if (serviceCompanyChanged == null) return;
            if (serviceCompanyId <= 0) return;
            ServiceCompany serviceCompany = null;
            // A deletion carries no usable model, so only other operations build a company object.
            if (operation != Common.EntityOperationType.Deleted)
            {
                serviceCompany = new ServiceCompany(serviceCompanyModel, Server);
            }
            serviceCompanyChanged?.Invoke(this, new ServiceCompanyChangedEventArgs(operation, serviceCompanyId, serviceCompany));
        }

        /// <summary>
        /// Возвращает <c>true</c>, если текущий пользователь обладает правами на редактирование обслуживающих
        /// организаций, в противном случае - <c>false</c>.
        /// </summary>
        public bool IsEditAllowed
        {
            get
            {
                return Server.IsPermissionGranted(Administration.AccessRight.EditServiceCompany);
            }
        }

        internal ServiceCompanyManager(RallatroServer server)
            : base(server)
        {
        }

        /// <summary>
        /// Создает и возвращает новую обслуживающую организацию с указанным наименованием.
        /// </summary>
        /// <param name="title">Наименование обслуживающей организации.</param>
        /// <returns>Созданный объект обслуживающей организации.</returns>
        public ServiceCompany NewServiceCompany(string title)
        {
            return new ServiceCompany(title, Server);
        }

        /// <summary>
        /// Возвращает обслуживающую организацию с указанным идентификатором.
        /// </summary>
        /// <param name="id">Идентификатор обслуживающей организации.</param>
        /// <returns>Объект обслуживающей организации.</returns>
        /// <exception cref="ArgumentException">Идентификатор обслуживающей организации задан неверно.</exception>
        public async Task<ServiceCompany> GetByIdAsync(int id)
        {
            // Only positive identifiers reach the server. A null reply makes the converter throw
            // ArgumentNullException, so a missing company is reported as an exception rather than
            // as null.
            if (id <= 0)
                throw new ArgumentException("Идентификатор обслуживающей организации задан неверно.", "id");
            var serviceCompanyObject = await Client.GetServiceCompany(id);
            return ServiceCompanyObjectToServiceCompany(serviceCompanyObject);
        }

        /// <summary>
        /// Возвращает список всех обслуживающих организаций, созданных в системе.
        /// </summary>
        /// <returns>Массив объектов обслуживающих организаций.</returns>
        public async Task<ServiceCompany[]> GetListAsync()
        {
            var response = await Client.GetServiceCompaniesList();
            return response.Select(x => new ServiceCompany(x, Server)).ToArray();
        }

        /// <summary>
        /// Возвращает список всех сервисменов.
        /// </summary>
        /// <remarks>
        /// Сервисмены, закреплённые за обслуживающими организациями, возвращаются вместе с их обслуживающими организациями,
        /// остальные сервисмены возвращаются без них.
        /// </remarks>
        public async Task<Serviceman[]> GetServicemenListAsync()
        {
            // Servicemen assigned to companies come first, each paired with its company. An
            // account listed under two companies appears twice.
            var serviceCompanies = await Client.GetServiceCompaniesList();
            var servicemanList = new List<Serviceman>();
            foreach (var serviceCompany in serviceCompanies)
            {
                if (serviceCompany.ServicemanAccountList != null)
                    servicemanList.AddRange(serviceCompany.ServicemanAccountList.Select(x => new Serviceman(x, serviceCompany, Server)));
            }
            // Accounts of group 2 are added only if no serviceman collected above has the same Id.
            // These are returned without a company.
            var unassignedAccounts = (await Server.Accounts.GetListByAccountGroupAsync(2)).Where(x => !servicemanList.Any(y => y.Id == x.Id)).ToList();
            servicemanList.AddRange(unassignedAccounts.Select(x => new Serviceman(x.Model, null, Server)));
            return servicemanList.ToArray();
        }

        internal ServiceCompany ServiceCompanyObjectToServiceCompany(Models.ServiceCompany serviceCompany)
        {
            if (serviceCompany == null)
                throw new ArgumentNullException("serviceCompany");
            return new ServiceCompany(serviceCompany, Server);
        }
    }


    /// <summary>
    /// Обеспечивает доступ к параметрам сервисмена.
    /// </summary>
    public class Serviceman : Administration.AccountBase
    {
        /// <summary>
        /// Получает обслуживающую организацию, к которой привязан данный сервисмен.
        /// </summary>
        public ServiceCompany ServiceCompany { get; private set; }

        /// <summary>
        /// Each serviceman gets its own ServiceCompany instance, so two servicemen of one company
        /// do not share an object. A null company leaves the property null.
        /// </summary>
        internal Serviceman(Models.PublicAccount publicAccount, Models.ServiceCompany serviceCompany, RallatroServer server)
            : base(publicAccount.Id, publicAccount, server)
        {
            if (serviceCompany != null)
                this.ServiceCompany = new ServiceCompany(serviceCompany, server);
        }

    }
}
