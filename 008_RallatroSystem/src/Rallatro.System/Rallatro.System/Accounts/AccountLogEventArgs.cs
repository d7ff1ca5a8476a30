using Rallatro.Common;
using Rallatro.Models;

namespace Rallatro.Administration
{
    /// <summary>
    /// Содержит данные о событии изменения в журнале учетных записей.
    /// </summary>
    public class AccountLogEventArgs : System.EventArgs
    {
        /// <summary>
        /// Операция над записью в журнале.
        /// </summary>
        public EntityOperationType Operation { get; private set; }

        /// <summary>
        /// Запись в журнале учетных записей.
        /// </summary>
        public AccountLog LogRecord { get; private set; }

        /// <summary>
        /// LogRecord is stored as given. AccountLogManager never passes null, because its callback
        /// throws first.
        /// </summary>
        internal AccountLogEventArgs(EntityOperationType operation, AccountLog log)
        {
            Operation = operation;
            LogRecord = log;
        }
    }
}
