using System;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using System.Xml.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Сведения о приложении
    /// </summary>
    public class OAuth2Request
    {
        /// <summary>
        /// Идентификатор приложения
        /// </summary>
        [Required]
        public Guid client_id { get; set; }

        /// <summary>
        /// Запрашиваемый тип разрешения
        /// </summary>
        [Required]
        public OAuth2ResponseType response_type { get; set; }

        /// <summary>
        /// Код проверки для метода запроса токена
        /// </summary>
        public string code_challenge { get; set; }

        /// <summary>
        /// Адрес страницы
        /// </summary>
        [Required]
        public string redirect_uri { get; set; } = string.Empty;

        /// <summary>
        /// Область действия токена
        /// </summary>
        public string scope { get; set; }

        /// <summary>
        /// Параметр, для сохранения состояния запроса
        /// </summary>
        [Required]
        public string state { get; set; } = string.Empty;

        /// <summary>
        /// Метод проверки кода
        /// </summary>
        public OAuth2CodeChallengeMethod code_challenge_method { get; set; }
    }
}
