using System;

using Rallatro.Common;

namespace Rallatro.Core
{
    /// <summary>
    /// Представляет данные, передаваемые обработчику события 
    /// <see cref="CustomerManager.CustomerChanged"/> .
    /// </summary>
    public class CustomerChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Возвращает тип операции.
        /// </summary>
        public EntityOperationType Operation { get; private set; }

        /// <summary>
        /// Возвращает идентификатор потребителя.
        /// </summary>
        public int CustomerId { get; private set; }

        /// <summary>
        /// Возвращает новый объект <see cref="Customer"/>, представляющий потребителя.
        /// </summary>
        public Customer Customer { get; private set; }

        /// <summary>
        /// Customer is null when Operation is Deleted, because CustomerManager builds a Customer
        /// only for other operations. CustomerId is set either way.
        /// </summary>
        internal CustomerChangedEventArgs(EntityOperationType operation, int customerId, Core.Customer customer)
        {
            this.Operation = operation;
            this.CustomerId = customerId;
            this.Customer = customer;
        }
    }
}
