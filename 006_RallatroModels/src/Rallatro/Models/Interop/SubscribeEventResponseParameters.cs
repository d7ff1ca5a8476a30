/*
 * Subscription reply with a public boolean result field.
 */
namespace Rallatro.Interop
{
    public class SubscribeEventResponseParameters
    {
        public bool Result;
    }
}
