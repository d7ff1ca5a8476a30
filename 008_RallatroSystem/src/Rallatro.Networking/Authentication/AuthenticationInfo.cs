/*
 * Base of the credential kinds; its internal constructor means only this assembly can derive from
 * it.
 */
namespace Rallatro.Networking
{
    public class AuthenticationInfo
    {
        internal AuthenticationInfo() { }
    }
}
