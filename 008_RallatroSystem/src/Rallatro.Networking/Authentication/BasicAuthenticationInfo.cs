/*
 * Login and password credentials for basic authentication, with optional flags and a one-time code
 * set after construction. Both constructors reject a null or empty login or password. The string
 * overload first copies the password into a read-only SecureString, so a null password string
 * fails in that conversion before the login is checked.
 */
using System;
using System.Security;

namespace Rallatro.Networking
{
    public class BasicAuthenticationInfo : AuthenticationInfo
    {
        public string Login { get; private set; }
        public SecureString Password { get; private set; }
        public bool GetSessionRestoreToken { get; set; }
        public bool RequireElevation { get; set; }
        public string Code { get; set; }

        public BasicAuthenticationInfo(string login, SecureString password)
        {
            if (login == null) throw new ArgumentNullException(nameof(login));
            if (login.Length == 0) throw new ArgumentException(nameof(login));
            if (password == null) throw new ArgumentNullException(nameof(password));
            if (password.Length == 0) throw new ArgumentException(nameof(password));

            this.Login = login;
            this.Password = password;
        }

        public BasicAuthenticationInfo(string login, string password) : this(login, SecureStringHelper.ConvertToSecureString(password)) { }
    }
}
