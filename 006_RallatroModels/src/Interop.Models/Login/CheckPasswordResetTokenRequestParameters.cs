using System.ComponentModel.DataAnnotations;

namespace Rallatro.Interop.Login
{
    /// <summary>
    /// Параметры запроса проверки токена сброса пароля.
    /// </summary>
    public class CheckPasswordResetTokenRequestParameters
    {
        /// <summary>
        /// Токен сброса пароля.
        /// </summary>
        [Required(AllowEmptyStrings = false)]
        public string Token { get; set; }
    }
}
