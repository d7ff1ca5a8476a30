using System;
using System.Threading.Tasks;
using System.Linq;
using Rallatro.Http.Api;
using Rallatro.Models;

namespace Rallatro.Administration
{
    /// <summary>
    /// Методы расширения класса Account
    /// </summary>
    public static class AccountExtensions
    {
        /// <summary>
        /// Удаляет сохраненные параметры сессии пользователя
        /// </summary>
        /// <param name="account">Учетная запись</param>
        /// <returns>Задача, представляющая операцию удаления сохраненных сессий</returns>
        public static Task RemoveStoredSessions(this Account account)
        {
            // A new LogoutClient is built over the account's client on every call. The task is
            // returned without awaiting, so any failure shows up only when the caller awaits it.
            return new LogoutClient(account.Client).LogoutUserAsync(account.Id);
        }

        /// <summary>
        /// Возвращает список сохраненных сессий пользователя
        /// </summary>
        /// <param name="account">Учетная запись</param>
        /// <returns>Задача, представляющая операцию получения списка сессий</returns>
        public static async Task<StoredUserSession[]> GetStoredSessions(this Account account)
        {
            var client = new AccountsClient(account.Client);
            var sessions = await client.GetStoredSessionsAsync(account.Id).ConfigureAwait(false);

            // Dates are converted in place, so the returned array holds the same session objects
            // that came back from the client. ToLocalTime treats Unspecified values as UTC, so
            // 10:00 becomes 13:00 at UTC+3. Values already of Local kind stay unchanged.
            return sessions.Select(x =>
            {
                x.CreationDate = x.CreationDate.ToLocalTime();
                x.ExpireDate = x.ExpireDate.ToLocalTime();
                x.LastActivityDate = x.LastActivityDate.ToLocalTime();
                return x;
            }).ToArray();
        }
    }
}
