using System;
using System.Linq;
using System.Threading.Tasks;

using Rallatro.Administration;
using Rallatro.Http.Api;
using Rallatro.Http.Inventory;
using Rallatro.Interop;
using Rallatro.Serialization.Extensions;

namespace Rallatro.Core
{
    /// <summary>
    /// Предоставляет доступ к управлению потребителями, являющимися собственниками объектов учета.
    /// </summary>
    public class CustomerManager : ServerObject
    {
        /// <summary>
        /// Created in the constructor. The CustomerChanged event forwards add and remove to it.
        /// </summary>
        private EntityChangedEventHandler<CustomerChangedEventArgs> customerChanged;

        /// <summary>
        /// Возникает при изменении списка потребителей.
        /// </summary>
        public event EventHandler<CustomerChangedEventArgs> CustomerChanged
        {
            add => customerChanged.AddEventHandler(value);
            remove => customerChanged.RemoveEventHandler(value);
        }

        /// <summary>
        /// Converts a notification for EntityType.Customer into event arguments.
        /// </summary>
        private CustomerChangedEventArgs CustomerChangedCallback(EntityChangedNotifyParameters notifyData)
        {
            Customer customer = null;
            // Deleted notifications are not deserialized, so Customer stays null and only the id
            // is reported.
            if (notifyData.Operation != Common.EntityOperationType.Deleted)
            {
                var customerObject = notifyData.Entity.Deserialize<Models.Customer>();
                customer = CreateCustomerFromInteropObject(customerObject);
            }
            return new CustomerChangedEventArgs(notifyData.Operation, notifyData.EntityId, customer);
        }

        internal CustomerManager(RallatroServer server) : base(server)
        {
            customerChanged = new EntityChangedEventHandler<CustomerChangedEventArgs>
            (
                server,
                EntityType.Customer,
                CustomerChangedCallback,
                this
            );
        }

        /// <summary>
        /// Возвращает значение, определяющее, поддерживает ли система создание и редактирование потребителей.
        /// Когда возвращается False, создание новых потребителей, их изменение и удаление невозможно.
        /// </summary>
        public bool IsEditAllowed => Server.IsPermissionGranted(AccessRight.EditCustomer);

        /// <summary>
        /// Возвращает новый объект <see cref="Customer"/>.
        /// </summary>
        /// <param name="title">Наименование нового потребителя.</param>
        public Customer NewCustomer(string title)
        {
            // The title is not checked here. The Title setter's rules apply only when it is
            // assigned later.
            return new Customer(title, Server);
        }

        /// <summary>
        /// Возвращает потребителя по его идентификатору.
        /// </summary>
        /// <param name="id">Идентификатор запрошенного потребителя.</param>
        /// <returns>Объект <see cref="Customer"/>, представляющий запрошенного потребителя.</returns>
        public Customer GetById(int id)
        {
            // Blocks the calling thread until the request completes. GetAwaiter().GetResult()
            // rethrows the original exception rather than an AggregateException.
            return GetByIdAsync(id).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Возвращает потребителя по его идентификатору.
        /// </summary>
        /// <param name="id">Идентификатор запрошенного потребителя.</param>
        /// <returns>Объект <see cref="Customer"/>, представляющий запрошенного потребителя.</returns>
        public async Task<Customer> GetByIdAsync(int id)
        {
            // Ids of zero or less throw before any request is made.
            if (id <= 0) ThrowHelper.ThrowInvalidIdentifierException("id");

            var customerObject = await new CustomersClient(Client).GetCustomerAsync(id).ConfigureAwait(false);
            return new Customer(customerObject, Server);
        }

        /// <summary>
        /// Возвращает массив объектов <see cref="Customer"/>, представляющих
        /// всех потребителей, доступных для текущего пользователя.
        /// </summary>
        public Customer[] GetList()
        {
            // Uses the same blocking pattern as GetById. The awaits inside use
            // ConfigureAwait(false), so their continuations do not need the blocked caller's
            // context.
            return GetListAsync().GetAwaiter().GetResult();
        }

        /// <summary>
        /// Возвращает массив объектов <see cref="Customer"/>, представляющих
        /// всех потребителей, доступных для текущего пользователя.
        /// </summary>
        public async Task<Customer[]> GetListAsync()
        {
            var customers = await Client.GetCustomersList().ConfigureAwait(false);
            return customers.Select(x => new Customer(x, Server)).ToArray();
        }

		internal Customer CreateCustomerFromInteropObject(Models.Customer customer)
		{
			if(customer == null) throw new ArgumentNullException("customer");
			return new Customer(customer, Server);
		}
	}
}
