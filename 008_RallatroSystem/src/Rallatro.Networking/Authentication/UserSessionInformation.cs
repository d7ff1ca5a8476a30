/*
 * Results a login can produce: UserSessionInformation for an open session, or
 * UserSessionMultifactorRequired when a one-time password is still needed. LoginAsync marks the
 * session created only for the first kind. The session result bundles the hub session id, the
 * account id and a RestoreSessionToken built from the token and expiry given to the constructor.
 * Account, groups and permissions are filled in afterwards through property setters.
 */
using System;
using Rallatro.Administration;
using Rallatro.Models;
using Account = Rallatro.Models.Account;
using AccountGroup = Rallatro.Models.AccountGroup;

namespace Rallatro.Networking
{
    internal abstract class UserSessionResult { }

    /// <summary>
    /// Represenst the credentials asociated with user session.
    /// </summary>
    internal class UserSessionInformation : UserSessionResult
    {
        public string UserSessionId { get; private set; }
        public int AccountId { get; private set; }

        /// <summary>
        /// Represents the restore session token.
        /// </summary>
        public RestoreSessionToken RestoreSessionToken { get; private set; }

        public Account CurrentAccount { get; set; }
        public AccountGroup[] Groups { get; set; }
        public AccessRight[] Permissions { get; set; }

        internal UserSessionInformation(string userSessionId, int accountId, string sessionRestoreToken, DateTime sessionRestoreTokenExpireDate)
        {
            this.UserSessionId = userSessionId;
            this.AccountId = accountId;
            this.RestoreSessionToken = new RestoreSessionToken(sessionRestoreToken, sessionRestoreTokenExpireDate);
        }
    }

    internal class UserSessionMultifactorRequired : UserSessionResult
    {
        public UserSessionMultifactorRequired(DateTime? nextPasswordAt)
        {
            NextPasswordAt = nextPasswordAt;
        }

        public DateTime? NextPasswordAt { get; }
    }
}
