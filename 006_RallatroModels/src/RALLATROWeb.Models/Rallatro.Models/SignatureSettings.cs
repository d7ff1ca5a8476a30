/*
 * Signature placement: X and Y default to 10, and signing is off by default.
 */
namespace Rallatro.Models
{
    public class SignatureSettings
    {
        public double X { get; set; } = 10;
        public double Y { get; set; } = 10;
        public bool Sign { get; set; } = false;
    }
}
