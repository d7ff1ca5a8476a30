/*
 * Wraps a ServerConnection into one user session: it logs in with basic, Windows or token
 * credentials, runs RPC requests and closes the session. The constructor subscribes to the
 * connection's events. The handlers below record why the connection dropped in disconnectionCode
 * and raise Closed once a created session ends. A one-slot semaphore is taken by LoginAsync and
 * held for the life of a created session; Connection_Disconnected gives it back, and this is what
 * CloseAsync waits on to learn that logout finished. Login translates authentication, IO and
 * no-connection failures into this library's exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using System.Threading.Tasks;
using Rallatro.Http;
using Rallatro.Http.Api;
using Rallatro.Interop;
using Rallatro.Interop.Login;
using Rallatro.Networking.Transport;
using Rallatro.Properties;
using Rallatro.Administration;
using Rallatro.Utils;
using Rallatro.Models;
using Microsoft.AspNetCore.SignalR.Client;

using WSClient = Microsoft.AspNetCore.SignalR.Client.HubConnection;

namespace Rallatro.Networking
{
    internal class UserSessionInternal : IDisposable
    {
        /// <summary>
        /// Capacity of the session semaphore: one slot, free when no session is open and taken
        /// during login and while a session lives.
        /// </summary>
        private const int MaxSemaphoreRequestCount = 1;

        private readonly ServerConnection connection;
        /// <summary>
        /// Starts free. LoginAsync takes the slot. It is given back on a failed login, on a
        /// non-final login result or by Connection_Disconnected, so CloseAsync can wait on it for
        /// the disconnect.
        /// </summary>
        private readonly SemaphoreSlim _sessionClosedSemaphore = new SemaphoreSlim(MaxSemaphoreRequestCount, MaxSemaphoreRequestCount);
        private readonly string _application;

        /// <summary>
        /// Reason reported with Closed. LoginAsync resets it; the logout and disconnect handlers
        /// set it, and so does CloseAsync on a logout timeout.
        /// </summary>
        private DisconnectionCode disconnectionCode;
        private bool isDisposed;

        internal RestClient Client => connection.Client;
        internal WSClient ServerHub => connection.ServerHub;

        public event NotificationReceivedHandler NotificationReceived;
        public event Func<string, Task> Reconnected;

        /// <summary>
        /// True only between a login that produced UserSessionInformation and the next Disconnected
        /// event.
        /// </summary>
        public bool IsCreated { get; private set; }
        public bool IsLocalConnection => connection.IsLocal;

        #region Session internal settings

        public TimeSpan RequestTimeout
        {
            get => connection.RequestTimeout;
            set => connection.RequestTimeout = value;
        }

        public TimeSpan? ServerTimeout
        {
            get => connection.ServerTimeout;
            set => connection.ServerTimeout = value;
        }

        #endregion

        /// <summary>
        /// Subscribes to the connection's four events so this session can forward notifications and
        /// reconnects and track disconnection.
        /// </summary>
        public UserSessionInternal(string application)
        {
            connection = new ServerConnection();
            connection.NotificationReceived += Connection_NotificationReceived;
            connection.Disconnected += Connection_Disconnected;
            connection.LogoutReceived += Connection_LogoutReceived;
            connection.Reconnected += Connection_Reconnected;

            _application = application;
        }

        private Task Connection_Reconnected(string connectionId)
        {
            // With no subscribers a completed task is returned, so the connection is never handed
            // a null task.
            return Reconnected?.Invoke(connectionId) ?? Task.CompletedTask;
        }

        public event Action<Exception, DisconnectionCode> Closed;

        /// <summary>
        /// Reports the stored disconnectionCode, so that field has to be set before this is called.
        /// </summary>
        private void OnClosed(Exception exc)
        {
            Closed?.Invoke(exc, disconnectionCode);
        }

        internal Task<HttpResponseMessage> ExecuteRpcRequest(Operation operation, object requestData, int timeout, CancellationToken cancellationToken)
        {
            // Timeout is in seconds and limited to 0..int.MaxValue/1000, that is at most 2147483
            // seconds. In milliseconds that is 2147483000, which still fits in an int.
            if (timeout < 0 || timeout > int.MaxValue / 1000)
                throw new ArgumentOutOfRangeException(nameof(timeout));

            var url = $"api/v0.1/rpc/execRequest/{operation}";

            var client = Client;
            var requestTimeout = TimeSpan.FromSeconds(timeout);
            // A different timeout is applied to a copy of the client, so the shared Client keeps
            // its own Timeout. With a matching value the shared client is used as is.
            if (requestTimeout != client.Timeout)
            {
                client = client.CreateCopy();
                client.Timeout = requestTimeout;
            }

            return client.PostAsync(url, requestData, cancellationToken);
        }

        internal Task<TResult> ExecuteRpcRequest<TResult>(Operation operation, object requestData, TimeSpan? timeout, CancellationToken cancellationToken)
        {
            var url = $"api/v0.1/rpc/execRequest/{operation}";

            var client = Client;
            // Unlike the overload above, any given timeout produces a copy, even one equal to the
            // current Timeout; null keeps the shared client and its Timeout.
            if (timeout.HasValue)
            {
                client = client.CreateCopy();
                client.Timeout = timeout.Value;
            }

            return client.PostAsync<TResult>(url, requestData, cancellationToken);
        }

        public void CreateConnection(System.Uri serverUri, ProxySettings proxy, Func<HttpClientHandler> handlerFactory)
        {
            connection.CreateConnection(serverUri, proxy, handlerFactory);
        }

        /// <summary>
        /// Only one login may run at a time, and only while no session exists. Returns
        /// UserSessionInformation on success or UserSessionMultifactorRequired when a one-time
        /// password is still needed. In the second case the connection is dropped and the semaphore
        /// given back, so the caller can log in again.
        /// </summary>
        public async Task<UserSessionResult> LoginAsync(AuthenticationInfo authInfo, CancellationToken cancellationToken)
        {
            if (IsCreated)
                throw new InvalidOperationException(Messages.UserSession_AlreadyCreated);

            // Waits with no timeout; a second LoginAsync racing the first blocks here until the
            // first releases the slot.
            await _sessionClosedSemaphore.WaitAsync().ConfigureAwait(false);

            try
            {
                // Checked only after the semaphore is taken, so a cancelled login still goes
                // through the outer catch, which releases it.
                cancellationToken.ThrowIfCancellationRequested();

                // Reset so that a code left over from an earlier session is not reported for this
                // one.
                disconnectionCode = DisconnectionCode.ConnectionUninitialized;

                try
                {
                    var userSessionInfo = await LoginCoreAsync(authInfo, cancellationToken).ConfigureAwait(false);

                    // Only a full session result marks the session as created; the semaphore then
                    // stays held until Connection_Disconnected.
                    if (userSessionInfo is UserSessionInformation)
                    {
                        IsCreated = true;
                    }
                    else
                    {
                        await connection.DisconnectAsync(null);
                        _sessionClosedSemaphore.Release();
                    }

                    return userSessionInfo;
                }
                catch (RallatroServerException exc) when (IsAuthenticationException(exc))
                {
                    // Access denied, invalid password and invalid login become
                    // AuthorizationFailedException; other server errors pass through unchanged.
                    throw new AuthorizationFailedException(string.Format(Messages.UserSession_Authentication_error, exc.Message));
                }
                catch (System.IO.IOException ioExc)
                {
                    // The IO error is kept as the inner exception so its cause is not lost.
                    throw new ServerConnectionException("Ошибка подключения к серверу. " + ioExc.Message, ioExc);
                }
                catch (HttpRequestException httpe) when (RestClient.IsNoConnectionException(httpe))
                {
                    // Only HttpRequestExceptions that RestClient classifies as no-connection are
                    // converted; the message joins the exception's messages with spaces.
                    throw new RequestConnectionException(httpe.JoinMessages(" "));
                }
            }
            catch
            {
                // Catches everything thrown above, including the exceptions just translated. Any
                // failed login therefore gives back the semaphore and drops the connection before
                // rethrowing.
                _sessionClosedSemaphore.Release();
                connection.Disconnect();
                throw;
            }
        }

        private async Task<UserSessionResult> LoginCoreAsync(AuthenticationInfo authInfo, CancellationToken cancellationToken)
        {
            LoginResponseParameters loginResponse;
            // Picks the login path by the runtime type of authInfo; any other AuthenticationInfo
            // type throws InvalidOperationException.
            switch (authInfo)
            {
                case BasicAuthenticationInfo _:
                    loginResponse = await Client.Authenticate(authInfo, _application, cancellationToken).ConfigureAwait(false);
                    // A required one-time password ends the login here, before any hub connection,
                    // carrying the time the next password can be requested.
                    if (loginResponse.OneTimePasswordRequired)
                        return new UserSessionMultifactorRequired(loginResponse.NextOneTimePasswordRequestAt);

                    break;
                case WindowsAuthenticationInfo _:
                    loginResponse = await Client.Authenticate(authInfo, _application, cancellationToken).ConfigureAwait(false);
                    break;
                case TokenAuthenticationInfo tokenAuth:
                    // Token login makes no authentication call. The restore token is put on the
                    // connection, and the server is first contacted in UserSessionFromResponse.
                    loginResponse = await TokenLoginAsync(tokenAuth).ConfigureAwait(false);
                    break;
                default:
                    throw new InvalidOperationException(Messages.UserSession_Unknown_authentication_type);
            }

            return await UserSessionFromResponse(loginResponse);
        }

        private Task<LoginResponseParameters> TokenLoginAsync(TokenAuthenticationInfo tokenAuth)
        {
            connection.SetToken(tokenAuth.RestoreToken);
            // The response is built locally, reusing the restore token as the session token with
            // DateTime.MaxValue as its expiry.
            return Task.FromResult(new LoginResponseParameters()
            {
                Token = tokenAuth.RestoreToken,
                TokenExpiration = DateTime.MaxValue
            });
        }

        private async Task<UserSessionInformation> UserSessionFromResponse(LoginResponseParameters response)
        {
            // Fetches the logged-in account, its groups and its permission names, passing the
            // runtime version string.
            var loginInfo = await new LoginClient((RestClientBase)Client).GetCurrentLoginAsync(RallatroRuntime.Version.Version.ToString()).ConfigureAwait(false);

            // Connects to the hub only after the login info has been fetched. The string returned
            // by ConnectToHub becomes UserSessionId, and the account id is read through a
            // PublicAccount cast.
            return new UserSessionInformation(await connection.ConnectToHub().ConfigureAwait(false), ((PublicAccount)loginInfo.Account).Id, response.Token, response.TokenExpiration)
            {
                Groups = loginInfo.AccountGroups.ToArray(),
                CurrentAccount = loginInfo.Account,
                Permissions = ParsePermissions(loginInfo.Permissions).ToArray()
            };
        }

        private IEnumerable<AccessRight> ParsePermissions(string[] permissions)
        {
            // Permission names are parsed with Enum.TryParse. A name with no AccessRight member is
            // skipped, so the result may be shorter than the input.
            foreach (var item in permissions)
            {
                if (Enum.TryParse<AccessRight>(item, out var permission))
                    yield return permission;
            }
        }


        /// <summary>
        /// Decides which server errors LoginAsync reports as failed authentication.
        /// </summary>
        private static bool IsAuthenticationException(RallatroServerException exc)
        {
            return (exc.Error == ErrorCode.AccessDenied ||
                exc.Error == ErrorCode.InvalidPassword ||
                exc.Error == ErrorCode.InvalidLogin);
        }

        /// <summary>
        /// logoutTimeout is in milliseconds, as passed to SemaphoreSlim.WaitAsync. For a created
        /// session this optionally removes the token, asks the hub to log out and waits for
        /// Connection_Disconnected to release the semaphore. If that does not happen in time, the
        /// connection is forced closed with LogoutFailed. Without a session it just disconnects.
        /// </summary>
        public async Task CloseAsync(int logoutTimeout, bool removeToken)
        {
            if (IsCreated)
            {
                try
                {                    
                    if (removeToken)
                    {
                        await Client.PutAsync("api/v0.1/Logout/CurrentToken").ConfigureAwait(false);
                    }
                }
                catch (Exception)
                {
                    // Игнорируем ошибку, если не удалось удалить токен на сервере,
                    // логаут произойдет если будет возможность
                }

                try
                {
                    // If the hub call fails, the method returns at once without waiting for or
                    // forcing a disconnect.
                    await ServerHub.InvokeAsync("Logout").ConfigureAwait(false);
                }
                catch (Exception)
                {
                    return;
                }

                // The semaphore is held by the open session, so this succeeds only once
                // Connection_Disconnected has released it.
                if (!await _sessionClosedSemaphore.WaitAsync(logoutTimeout).ConfigureAwait(false))
                {
                    disconnectionCode = DisconnectionCode.LogoutFailed;
                    CloseForce();
                }
                else
                {
                    // Gives the slot straight back so the semaphore is free again for the next
                    // LoginAsync.
                    _sessionClosedSemaphore.Release();
                }
            }
            else
            {
                CloseForce();
            }
        }

        internal void CloseForce()
        {
            connection.Disconnect();
        }

        public void Dispose()
        {
            if (!isDisposed)
            {
                // While connected, the handlers stay attached so the final Disconnected event
                // still reaches Connection_Disconnected, which detaches them once isDisposed is
                // set.
                if (!connection.IsConnected)
                {
                    connection.NotificationReceived -= Connection_NotificationReceived;
                    connection.Disconnected -= Connection_Disconnected;
                }

                // Set before connection.Dispose so that a Disconnected callback after this point
                // detaches the handlers.
                isDisposed = true;
                connection.Dispose();
                _sessionClosedSemaphore.Dispose();
            }
        }

        /// <summary>
        /// The code is stored before disconnecting so that Connection_Disconnected reports it with
        /// Closed.
        /// </summary>
        private async void Connection_LogoutReceived(DisconnectionCode exitCode)
        {
            disconnectionCode = exitCode;

            await connection.DisconnectAsync(null).ConfigureAwait(false);
        }

        private void Connection_Disconnected(Exception exception)
        {
            // Only protocol violations and access-denied server errors change the code. Any other
            // exception leaves the value set by logout or CloseAsync, or the
            // ConnectionUninitialized value from LoginAsync.
            if (exception is Transport.ProtocolViolationException)
            {
                disconnectionCode = DisconnectionCode.ProtocolViolation;
            }
            else if (exception is RallatroServerException serverException &&
                serverException.ErrorCode == (int)ErrorCode.AccessDenied)
            {
                disconnectionCode = DisconnectionCode.InvalidToken;
            }

            // Releases only when the slot is taken, keeping the count within its one-slot maximum
            // when a disconnect happens with no session open.
            if (_sessionClosedSemaphore.CurrentCount != MaxSemaphoreRequestCount)
            {
                _sessionClosedSemaphore.Release();
            }

            if (isDisposed)
            {
                connection.NotificationReceived -= Connection_NotificationReceived;
                connection.Disconnected -= Connection_Disconnected;
                connection.LogoutReceived -= Connection_LogoutReceived;
            }

            // Closed is raised once per created session. IsCreated is cleared first, so later
            // Disconnected events do nothing here.
            if (IsCreated)
            {
                IsCreated = false;
                OnClosed(exception);
            }
        }

        /// <summary>
        /// Forwards server notifications to subscribers unchanged.
        /// </summary>
        private void Connection_NotificationReceived(Operation op, EntityType entityType, int entityId, string jsonData)
        {
            NotificationReceived?.Invoke(op, entityType, entityId, jsonData);
        }
    }
}
