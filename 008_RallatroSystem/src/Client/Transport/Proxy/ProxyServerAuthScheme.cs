/*
 * Splits a proxy response's Proxy-Authenticate value on the '|' joins made by ProxyHttpResponse.
 * It returns true if any trimmed part begins with the scheme's enum name, ignoring case. A
 * response without that header throws ProtocolViolationException.
 */
using System;
using Rallatro.Networking.Transport;

namespace Rallatro.Networking.Proxy
{
    internal static class ProxyServerAuthScheme
    {
        #region Internal methods

        internal static bool IsAuthSchemeSupportedByServer(ProxyAuthScheme scheme, ProxyHttpResponse response)
        {
            if (!response.Headers.ContainsKey("Proxy-Authenticate"))
                throw new ProtocolViolationException(string.Format("Ответ от прокси-сервера не содержит поля {0}.", "Proxy-Authenticate"));

            var headerValue = response.Headers["Proxy-Authenticate"];
            var split = headerValue.Split('|');
            foreach (var item in split)
            {
                if (item.Trim().StartsWith(scheme.ToString(), true, null))
                    return true;
            }
            return false;
        }

        #endregion
    }
}
