/*
 * Converts between plain strings and SecureString. ConvertToSecureString copies each character
 * into a new SecureString and makes it read-only. ConvertToUnsecureString copies the secure
 * contents into an unmanaged BSTR, reads it back as a managed string, then zeroes and frees the
 * BSTR. Both throw ArgumentNullException on null input, and an empty string gives an empty
 * SecureString.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Security;

namespace Rallatro.Networking
{
    public static class SecureStringHelper
    {
        [Obsolete("Метод будет удален в одном из ближайших обновлений. Экземпляр SecureString должен напрямую создаваться из вводимых пользователем символов (см. описание в MSDN). ")]
        public static SecureString ConvertToSecureString(string unsecureString)
        {
            if (unsecureString == null)
                throw new ArgumentNullException(nameof(unsecureString));

            var secureString = new SecureString();
            foreach (var c in unsecureString)
            {
                secureString.AppendChar(c);
            }

            // Made read-only, so callers holding the result cannot append to it or change it.
            secureString.MakeReadOnly();
            return secureString;
        }

        [SuppressMessage("Microsoft.Reliability", "CA2001:AvoidCallingProblematicMethods", MessageId = "System.Runtime.InteropServices.Marshal.PtrToStringBSTR")]
        [SuppressMessage("Microsoft.Reliability", "CA2001:AvoidCallingProblematicMethods", MessageId = "System.Runtime.InteropServices.Marshal.ZeroFreeBSTR")]
        internal static string ConvertToUnsecureString(this SecureString secureString)
        {
            if (secureString == null)
                throw new ArgumentNullException(nameof(secureString));

            IntPtr unmanagedString = IntPtr.Zero;
            try
            {
                unmanagedString = Marshal.SecureStringToBSTR(secureString);
                return Marshal.PtrToStringBSTR(unmanagedString);
            }
            finally
            {
                // Zero means SecureStringToBSTR failed before allocating, so there is nothing to
                // free. Otherwise the buffer is wiped even when reading it back throws.
                if (unmanagedString != IntPtr.Zero)
                {
                    Marshal.ZeroFreeBSTR(unmanagedString);
                }
            }
        }
    }
}
