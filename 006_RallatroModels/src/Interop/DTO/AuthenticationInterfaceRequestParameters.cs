using Rallatro.Models;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using System.Xml.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Application is required but may be empty: only null fails validation.
    /// </summary>
    public class AuthenticateRequestParameters
    {
        /// <summary>
        /// Краткое название приложения, с которым работает пользователь
        /// (например, «личный кабинет», «выгрузка архивов», «конфигурация»)
        /// (упоминается в журнале аутентификации).
        /// </summary>
        [Required(AllowEmptyStrings = true)]
        public string Application { get; set; } = string.Empty;
    }

    /// <summary>
    /// Login must be 1 to 30 characters and Password non-empty. Code is optional and unvalidated
    /// here.
    /// </summary>
    public class AuthenticatePlainRequestParameters : AuthenticateRequestParameters
    {
        /// <summary>
        /// Администратор - admin
        /// Пользователь личного кабинета - user
        /// Представитель технической поддержки - tech
        /// </summary>
        [Required(AllowEmptyStrings = false)]
        [StringLength(30, MinimumLength = 1)]
        public string Login { get; set; } = string.Empty;

        /// <summary>
        /// Пароль для входа, как было установлено на назначении.
        /// </summary>
        [Required(AllowEmptyStrings = false)]
        public string Password { get; set; } = string.Empty;

        /// <summary>
        /// Одноразовый код аутентификации.
        /// </summary>
        public string Code { get; set; }
    }
}
