using System;
using System.Threading.Tasks;
using System.Linq;
using Rallatro.Http.Inventory;
using Rallatro.Serialization.Extensions;
using Models = Rallatro.Models;
using Interop = Rallatro.Interop;

namespace Rallatro.Core
{
    /// <summary>
    /// Представляет ресурсоснабжающую организацию.
    /// </summary>
    public class Supplier : EditableRecord
    {
        /// <summary>
        /// Backing state sent to the server. Setters write into it directly, and SaveCore only
        /// syncs the Id before sending.
        /// </summary>
        private readonly Models.Supplier _model;


        /// <summary>
        /// Возвращает максимальную длину наименования ресурсоснабжающей организации.
        /// </summary>
        public static int MaxTitleLength
        {
            get
            {
                return 100;
            }
        }

        /// <summary>
        /// Возвращает максимальную длину контактных данных ресурсоснабжающей организации.
        /// </summary>
        public static int MaxContactsLength
        {
            get
            {
                return 500;
            }
        }

        /// <summary>
        /// Возвращает максимальную длину комментария к ресурсоснабжающей организации.
        /// </summary>
        public static int MaxCommentLength
        {
            get
            {
                return 1000;
            }
        }

        /// <summary>
        /// Получает или задаёт наименование ресурсоснабжающей организации.
        /// </summary>
        public string Title
        {
            get
            {
                return _model.Title;
            }
            set
            {
                // A deleted record rejects any assignment. Null, empty and strings over 100
                // characters are rejected before the model changes.
                EnsureNotDeleted();
                if (value == null)
                    throw new ArgumentNullException("value");
                if (value.Length == 0)
                    ThrowHelper.ThrowEmptyValueException("value");
                if (value.Length > MaxTitleLength)
                    throw new ArgumentException(string.Format("Длина наименования не может превышать {0} символов.", MaxTitleLength), "value");
                _model.Title = value;
                SetModified("Title");
            }
        }

        /// <summary>
        /// Получает или задает маску с системами ресурсов, для которых ресурсоснабжающая организация поставляет ресурсы.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">Маска ресурсов задана неверно.</exception>
        public SystemType SystemTypes
        {
            get
            {
                return _model.SystemTypes;
            }
            set
            {
                EnsureNotDeleted();
                // The mask must lie in 1..127, that is, within the seven low bits. For example,
                // 127 is accepted, while 0 and 128 are rejected.
                if ((int)value <= 0 || (int)value >= 128)
                    throw new ArgumentOutOfRangeException("value", value, "Маска ресурсов задана неверно.");
                _model.SystemTypes = value;
                SetModified("SystemTypes");
            }
        }

        /// <summary>
        /// Получает или задает контактные данные ресурсоснабжающей организации.
        /// </summary>
        public string Contacts
        {
            get
            {
                return _model.Contacts;
            }
            set
            {
                EnsureNotDeleted();
                // Empty contacts are allowed; only null and lengths over 500 are rejected.
                if (value == null)
                    throw new ArgumentNullException("value");
                if (value.Length > MaxContactsLength)
                    throw new ArgumentException(string.Format("Длина контактов не может превышать {0} символов.", MaxContactsLength), "value");
                _model.Contacts = value;
                SetModified("Contacts");
            }
        }

        /// <summary>
        /// Получает или задает комментарий к ресурсоснабжающей организации.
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
        /// Contacts and Comment start as empty strings, so a save never sends null for them. The
        /// mask and title are not validated here the way the setters validate them.
        /// </summary>
        internal Supplier(string title, SystemType systemTypes, RallatroServer server)
            : base(server)
        {
            _model = new Models.Supplier { Id = 0, Title = title, SystemTypes = systemTypes, Contacts = string.Empty, Comment = string.Empty };
            // The whole new record counts as modified.
            SetModified();
        }

        internal Supplier(Models.Supplier supplier, RallatroServer server)
            : base(supplier.Id, server)
        {
            if (supplier == null)
                throw new ArgumentNullException("supplier");
            _model = supplier;
        }

        protected override Task<Interop.BaseSaveResponseParameters> SaveCore(SaveOptions options)
        {
            // Saving asserts the EditSupplier right, while deletion checks the same right through
            // IsEditAllowed.
            Server.AssertGranted(Administration.AccessRight.EditSupplier);
            // A zero mask from the constructor passes unchecked until here, so this is where it is
            // refused.
            if (this.SystemTypes == 0)
                throw new ArgumentException("Необходимо задать системы, для которых эта РСО может поставлять ресурсы.", "this.SystemTypes");
            // The model Id is refreshed from the record before choosing create or update.
            _model.Id = this.Id;
            if (IsNewRecord)
                return Client.CreateSupplier(_model);
            else
                return Client.UpdateSupplier(_model);
        }

        protected override Task DeleteCore(bool force)
        {
            if (!Server.Suppliers.IsEditAllowed)
                throw new PermissionDeniedException("Редактирование ресурсоснабжающих организаций запрещено для текущего пользователя.");
            return Client.DeleteSupplier(Id);
        }

        /// <summary>
        /// Возвращает текстовое представлениве текущей ресурсоснабжающей организации.
        /// </summary>
        /// <returns>Текстовое представлениве текущей ресурсоснабжающей организации.</returns>
        public override string ToString()
        {
            return this.Title;
        }
    }

    /// <summary>
    /// Содержит данные о событии, возникающем после изменения данных ресурсоснабжающей организации.
    /// </summary>
    public class SupplierChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Возвращает вид операции, в результате которой была изменена ресурсоснабжающая организация.
        /// </summary>
        public Common.EntityOperationType Operation { get; private set; }

        /// <summary>
        /// Возвращает идентификатор ресурсоснабжающей организации, данные которой были изменены.
        /// </summary>
        public int SupplierId { get; private set; }

        /// <summary>
        /// Возвращает новое состояние измененного объекта ресурсоснабжающей организации.
        /// </summary>
        public Supplier Supplier { get; private set; }

        internal SupplierChangedEventArgs(Common.EntityOperationType operation, int supplierId, Supplier supplier)
        {
            this.Operation = operation;
            this.SupplierId = supplierId;
            this.Supplier = supplier;
        }
    }

    /// <summary>
    /// Обеспечивает доступ к ресурсоснабжающим организациям в системе.
    /// </summary>
    /// <remarks>
    /// <para>При создании новых ресурсоснабжающих организаций необходимо использовать метод <see cref="NewSupplier"/>.
    /// Для получения объекта существующей ресурсоснабжающей организации необходимо использовать один из методов
    /// данного класса (например, <see cref="GetByIdAsync(int)"/>).</para>
    /// <para>
    /// Перед использованием ресурсоснабжающей организации из кэша необходимо убедиться, что она не была удалена.
    /// Для этого следует заново запросить её у сервера по идентификатору. Метод
    /// <see cref="GetByIdAsync(int)"/> вернёт <c>null</c>, если такого объекта не существует.
    /// </para>
    /// </remarks>
    public sealed class SupplierManager : ServerObject
    {
        /// <summary>
        /// Null means there are no subscribers. The callback then ignores incoming notifications.
        /// </summary>
        private EventHandler<SupplierChangedEventArgs> supplierChanged;

        /// <summary>
        /// Происходит после добавления, изменения или удаления ресурсоснабжающей организации.
        /// </summary>
        public event EventHandler<SupplierChangedEventArgs> SupplierChanged
        {
            add
            {
                try
                {
                    // A registration failure is swallowed and the handler is still added.
                    Server.AddNotification(Interop.Operation.ENTITY_CHANGED, Interop.EntityType.Supplier, -1, SupplierChangedCallback);
                }
                catch { }
                supplierChanged += value;
            }
            remove
            {
                supplierChanged -= value;
                if (supplierChanged == null)
                {
                    try
                    {
                        // A new delegate for the same callback method is passed for removal.
                        // Errors on removal are ignored.
                        Server.RemoveNotification(new NotificationHandler(SupplierChangedCallback));
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// The payload is JSON. The nested Entity is parsed a second time only for operations other
        /// than deletion, because a deletion is reported with a null supplier.
        /// </summary>
        private void SupplierChangedCallback(string jsonData)
        {
            if (supplierChanged == null)
                return;

            var md = jsonData.Deserialize<Interop.EntityChangedNotifyParameters>();

            // Notifications with a non-positive identifier are dropped.
            if (md.EntityId <= 0)
                return;

            Supplier supplier;

            if (md.Operation == Common.EntityOperationType.Deleted)
                supplier = null;
            else
            {
                var supplierObject = md.Entity.Deserialize<Models.Supplier>();
                supplier = CreateSupplierFromInteropObject(supplierObject);
            }
            supplierChanged?.Invoke(this, new SupplierChangedEventArgs(md.Operation, md.EntityId, supplier));
        }

        /// <summary>
        /// Возвращает <c>true</c>, если текущий пользователь обладает правами на редактирование ресурсоснабжающих организаций,
        /// в противном случае - <c>false</c>.
        /// </summary>
        public bool IsEditAllowed
        {
            get
            {
                return Server.IsPermissionGranted(Administration.AccessRight.EditSupplier);
            }
        }

        internal SupplierManager(RallatroServer server)
            : base(server) { }

        /// <summary>
        /// Создает и возвращает новую ресурсоснабжающую организацию с указанным наименованием.
        /// </summary>
        /// <param name="title">Наименование ресурсоснабжающей организации.</param>
        /// <param name="systemTypes">Системы ресурсов, для которых ресурсоснабжающая организация поставляет ресурсы.</param>
        /// <returns>Созданный объект ресурсоснабжающей организации.</returns>
        public Supplier NewSupplier(string title, SystemType systemTypes)
        {
            return new Supplier(title, systemTypes, Server);
        }

        /// <summary>
        /// Возвращает ресурсоснабжающую организацию по её идентификатору. Если такой организации нет, возвращает <c>null</c>.
        /// </summary>
        /// <param name="id">Идентификатор ресурсоснабжающей организации.</param>
        /// <returns>Объект ресурсоснабжающей организации.</returns>
        /// <exception cref="ArgumentException">Идентификатор ресурсоснабжающей организации задан неверно.</exception>
        public async Task<Supplier> GetByIdAsync(int id)
        {
            // Non-positive identifiers throw before any request is made. A null reply from the
            // server gives null rather than an exception.
            if (id <= 0)
                ThrowHelper.ThrowInvalidIdentifierException("id");
            var supplierObject = await Client.GetSupplier(id);

            Supplier supplier = null;
            if (supplierObject != null)
            {
                supplier = CreateSupplierFromInteropObject(supplierObject);
            }
            return supplier;
        }

        /// <summary>
        /// Возвращает все существующие в системе ресурсоснабжающие организации.
        /// </summary>
        /// <returns>Массив объектов ресурсоснабжающих организаций.</returns>
        public async Task<Supplier[]> GetListAsync()
        {
            var response = await Client.GetSuppliersList();
            return response.Select(x => CreateSupplierFromInteropObject(x)).ToArray();
        }

        /// <summary>
        /// Null input throws, so every path that builds a Supplier from server data goes through
        /// this check.
        /// </summary>
        internal Supplier CreateSupplierFromInteropObject(Models.Supplier supplierObject)
        {
            if (supplierObject == null)
                throw new ArgumentNullException("supplierObject");
            return new Supplier(supplierObject, Server);
        }
    }
}
