using System.ComponentModel.DataAnnotations;

namespace Rallatro.Interop.Login
{
    /// <summary>
    /// Параметры запроса сброса пароля.
    /// </summary>
    public class ResetPasswordRequestParameters
    {
        /// <summary>
        /// Токен сброса пароля.
        /// </summary>
        [Required(AllowEmptyStrings = false)]
        public string Token { get; set; }
        /// <summary>
        /// Новый пароль.
        /// </summary>
        [Required(AllowEmptyStrings = false)]
        [StringLength(30)]
        public string NewPassword { get; set; }
    }
}
