using System;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Запрос на получение токена доступа
    /// </summary>
    public class GetOAuth2TokenRequest
    {
        /// <summary>
        /// Идентификатор приложения
        /// </summary>
        [Required]
        public Guid client_id { get; set; }

        /// <summary>
        /// Тип запрашиваемого разрешения
        /// </summary>
        [Required]
        public OAuth2GrantType grant_type { get; set; }

        /// <summary>
        /// Секретный ключ, полученный при регистрации приложения
        /// </summary>
        public string client_secret { get; set; }

        /// <summary>
        /// Одноразовый ключ, полученный из метода /authorize
        /// </summary>
        [Required]
        public string code { get; set; } = string.Empty;

        /// <summary>
        /// Секретный ключ для подтверждения получения ключа в методе /authorize. Используется вместо <see cref="client_secret"/>
        /// </summary>
        public string code_verifier { get; set; }

        /// <summary>
        /// Адрес страницы
        /// </summary>
        [Required]
        public string redirect_uri { get; set; } = string.Empty;
    }
}
