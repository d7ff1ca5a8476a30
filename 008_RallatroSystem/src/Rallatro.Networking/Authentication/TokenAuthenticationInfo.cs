/*
 * Credentials that log in with a saved restore token, which must be non-null and non-empty; the
 * token is visible only inside the assembly.
 */
using System;

namespace Rallatro.Networking
{
    public class TokenAuthenticationInfo : AuthenticationInfo
    {
        internal string RestoreToken { get; private set; }

        public TokenAuthenticationInfo(string restoreToken)
        {
            if (restoreToken == null) throw new ArgumentNullException(nameof(restoreToken));
            if (restoreToken.Length == 0) throw new ArgumentException(nameof(restoreToken));

            this.RestoreToken = restoreToken;
        }
    }
}
