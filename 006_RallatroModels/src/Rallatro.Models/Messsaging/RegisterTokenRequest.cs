/*
 * Carries a token that validation requires to be present and non-empty.
 */
using System.ComponentModel.DataAnnotations;

namespace Rallatro.Interop;

public class RegisterTokenRequest
{
    [Required] [MinLength(1)] public string Token { get; set; }
}
