using Rallatro.Core;
using Rallatro.Models;

namespace Rallatro.Administration
{
    /// <summary>
    /// Параметры уведомления о действии пользователя
    /// </summary>
    public class AccountLogNotificationParams : AccountLog, IUniqueObject
    {
        /// <summary>
        /// Reuses AccountId, so all entries of one account share this Id.
        /// </summary>
        public int Id
        {
            get { return AccountId; }
        }
    }
}
