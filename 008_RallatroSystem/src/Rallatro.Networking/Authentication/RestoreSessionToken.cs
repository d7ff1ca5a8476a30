/*
 * Holds a session restore token and its expiry. Only this assembly can create one, as
 * UserSessionInformation does from a login response.
 */
using System;

namespace Rallatro.Networking
{
    /// <summary>
    /// Представляет промаркированный токен для восстновления сессии пользователя.
    /// </summary>
    public class RestoreSessionToken
    {
        public string Token { get; private set; }
        public DateTime ExpirationDate { get; private set; }

        internal RestoreSessionToken(string token, DateTime expirationDate)
        {
            this.Token = token;
            this.ExpirationDate = expirationDate;
        }
    }
}
