using System;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using System.Xml.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Сведения о приложении
    /// </summary>
    public class OAuth2InfoRequest
    {
        /// <summary>
        /// Идентификатор приложения
        /// </summary>
        public Guid client_id { get; set; }

        /// <summary>
        /// Адрес страницы
        /// </summary>
        [Required]
        public string redirect_uri { get; set; } = string.Empty;

        /// <summary>
        /// Область действия токена
        /// </summary>
        public string scope { get; set; }
    }
}
