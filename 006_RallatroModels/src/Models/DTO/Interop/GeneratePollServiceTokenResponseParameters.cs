/*
 * Response holding a generated poll service token in a public field.
 */
namespace Rallatro.Interop
{
    public class GeneratePollServiceTokenResponseParameters
    {
        public string Token;
    }
}
