using Rallatro.Models;
using System.Text.Json.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Ответ на запрос журнала аутентификации.
    /// </summary>
    public class GetUserSessionLogResponseParameters
    {
        /// <summary>
        /// Массив записей в журнале аутентификации.
        /// </summary>
        public UserSessionLog[] UserSessionLog;
    }
}
