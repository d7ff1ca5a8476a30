using Rallatro.Models;

namespace Rallatro.Interop
{
    /// <summary>
    /// Данные о всех сессиях
    /// </summary>
    public class GetUserSessionsResponseParameters
    {
        /// <summary>
        /// Public field, so System.Text.Json includes it only when fields are enabled.
        /// </summary>
        public UserSession[] UserSessions;
    }
}
