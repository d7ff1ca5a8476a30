using System.ComponentModel.DataAnnotations;

namespace Rallatro.Models.Messaging
{
    /// <summary>
    /// Registration parameters for messenger tokens.
    /// </summary>
    public class RegisterMessengerTokenRequestParameters
    {
        /// <summary>
        /// Token.
        /// </summary>
        [Required]
        [MinLength(1)]
        public string Token { get; set; }
    }
}
