/*
 * Holds stored authorization data for a user: the account, the original IP address, the
 * application, and the creation, last-activity and expiry times. The copy constructor duplicates
 * all six properties from another instance.
 */
using System;

namespace Rallatro.Models
{
    /// <summary>
    /// Реализует базовый функционал для хранения данных авторизации пользователя.
    /// </summary>
    public class StoredUserSession
    {
        public int AccountId { get; set; }
        public string OriginalIpAddress { get; set; }
        public DateTime ExpireDate { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime LastActivityDate { get; set; }
        public string Application { get; set; }

        /// <summary>
        /// Declared explicitly because adding the copy constructor removes the implicit
        /// parameterless one.
        /// </summary>
        public StoredUserSession()
        {
        }

        /// <summary>
        /// Copies each property. A null source throws NullReferenceException on the first access,
        /// and the string values are shared with the source rather than duplicated.
        /// </summary>
        public StoredUserSession(StoredUserSession source)
        {
            ExpireDate = source.ExpireDate;
            CreationDate = source.CreationDate;
            LastActivityDate = source.LastActivityDate;
            OriginalIpAddress = source.OriginalIpAddress;
            AccountId = source.AccountId;
            Application = source.Application;
        }
    }
}
