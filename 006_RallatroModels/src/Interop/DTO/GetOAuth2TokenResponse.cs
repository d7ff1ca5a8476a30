using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Ответ на запрос токена доступа
    /// </summary>
    public class GetOAuth2TokenResponse
    {
        /// <summary>
        /// Время жизни токена
        /// </summary>
        public int expires_in { get; set; }

        /// <summary>
        /// Токен доступа
        /// </summary>
        [Required]
        public string access_token { get; set; } = string.Empty;
    }
}
