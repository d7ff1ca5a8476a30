/*
 * Runs the password recovery flow against a server through its own REST client, without a
 * logged-in session: request recovery for a login, check a reset token, and set a new password
 * with that token. Each call posts to a LoginRecovery route built by ApiRouteBuilder. The client
 * is created in the constructor and released by Dispose.
 */
using System;
using System.Security;
using System.Threading.Tasks;
using static Rallatro.ThrowHelper;

using Rallatro.Http;
using Rallatro.Networking;
using Rallatro.Interop.Login;
using System.ComponentModel;

namespace Rallatro.Security
{
    public sealed class AccountRecovery : IAccountRecovery, IDisposable
    {
        private readonly RestClient _restClient;

        internal ISynchronizeInvoke SynchronizeInvoke { get; private set; }

        public bool IsConnected { get; private set; }

        public AccountRecovery(Uri serverUri, ProxySettings proxySettings = null)
        {
            _restClient = new RestClient(proxySettings)
            {
                BaseAddress = serverUri
            };
        }

        /// <summary>
        /// Builds a plain HTTP base address from host and port, with no proxy settings.
        /// </summary>
        public AccountRecovery(string host, int port)
      :      this(new Uri(string.Format("http://{0}:{1}", host, port)), null)
        {
        }

        public void Dispose()
        {
            _restClient.Dispose();
        }

        /// <summary>
        /// Восстанавлиает пароль пользователя, отправляя соответсвующий запрос на привязанный email
        /// </summary>
        public Task RecoverAccountAsync( string login)
        {
            // The login is appended to the route path as is.
            var builder = ApiRouteBuilder.CreateDefault("LoginRecovery/Request/"+login);
            
            return _restClient.PostAsync(builder.ToString(), null);
        }

        /// <summary>
        /// Сброс пароля учетной записи с переданным токеном
        /// </summary>
        public Task ResetPasswordAsync(string token, SecureString newPassword)
        {
            var builder = ApiRouteBuilder.CreateDefault("LoginRecovery/Reset");

            // The new password is taken out of the SecureString as an ordinary string for the
            // request body.
            var requestParameters = new ResetPasswordRequestParameters()
            {
                Token = token,
                NewPassword = newPassword.ConvertToUnsecureString()
            };

            return _restClient.PostAsync(builder.ToString(), requestParameters);
        }

        /// <summary>
        /// Проверяет токен восстановления пароля
        /// </summary>
        public async Task<bool> CheckTokenAsync(string token)
        {
            // Null and empty tokens throw before any request is made.
            if (token == null) { throw new ArgumentNullException("token"); }
            if (token.Length == 0) { ThrowEmptyValueException("token"); }
            var builder = ApiRouteBuilder.CreateDefault("LoginRecovery/Check");

            var requestParameters = new CheckPasswordResetTokenRequestParameters()
            {
                Token = token
            };

            // Any failure of the post, whether a rejected token or a network error, is reported as
            // false. Only a post that completes gives true.
            try
            {
                await _restClient.PostAsync(builder.ToString(), requestParameters).ConfigureAwait(false);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
