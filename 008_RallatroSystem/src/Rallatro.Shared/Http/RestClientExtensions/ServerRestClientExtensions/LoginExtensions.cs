using Rallatro.Common;
using Rallatro.Interop;
using System.Threading.Tasks;

namespace Rallatro.Http
{
    /// <summary>
    /// Содержат расширяющие методы для <see cref="RestClient"/>, содержащие методы для работы с пользовательскими сессиями (авторизацией и выходом).
    /// </summary>
    public static class LoginExtensions
    {
        /// <summary>
        /// Выполняет асинхронный запрос для выхода аккаунта из сессии.
        /// </summary>
        /// <param name="accountId">Идентификатор аккаунта.</param>
        public static Task Logout(this RestClient client, EntityIdentifier accountId)
        {
            var index = ApiRouteBuilder.CreateDefault($"Logout/{accountId}");
            // Logout is a PUT with no body, and the account is named only in the route.
            return client.PutAsync(index.ToString(), null);
        }
    }
}
