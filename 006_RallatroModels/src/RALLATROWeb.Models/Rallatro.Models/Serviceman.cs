/*
 * Public account specialised with a mobile phone number that defaults to an empty string.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Rallatro.Models
{
    public class Serviceman : PublicAccount
    {
        public string MobilePhone { get; set; } = string.Empty;
    }
}
