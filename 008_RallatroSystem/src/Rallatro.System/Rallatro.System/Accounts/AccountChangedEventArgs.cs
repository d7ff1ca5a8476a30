using Rallatro.Common;

namespace Rallatro.Administration
{
    /// <summary>
    /// Содержит данные события изменения учетной записи
    /// </summary>
    public class AccountChangedEventArgs : System.EventArgs
    {
        /// <summary>
        /// Операция над учетной записью
        /// </summary>
        public EntityOperationType Operation { get; private set; }

        /// <summary>
        /// Идентификатор учетной записи
        /// </summary>
        public int AccountId { get; private set; }

        /// <summary>
        /// Учетная запись. Обьект является null для операций EntityOperationType.Deleted.
        /// </summary>
        public Account Account { get; private set; }

        /// <summary>
        /// For Deleted operations Account is null, so handlers should rely on AccountId. The values
        /// are fixed once set here.
        /// </summary>
        internal AccountChangedEventArgs(EntityOperationType operation, int accountId, Account account)
        {
            Operation = operation;
            Account = account;
            AccountId = accountId;
        }
    }
}
