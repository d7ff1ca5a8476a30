using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text.Json.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Сведения о приложении
    /// </summary>
    public class RequestOAuth2Response
    {
        /// <summary>
        /// Имя пользователя
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// Имя приложения
        /// </summary>
        [Required]
        public string ApplicationTitle { get; set; } = string.Empty;

        /// <summary>
        /// Перечень запрашиваемых прав
        /// </summary>
        public IEnumerable<string> RequestedRights { get; set; } = Enumerable.Empty<string>();
    }
}
