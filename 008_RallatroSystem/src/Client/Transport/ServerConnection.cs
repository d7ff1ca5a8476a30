/*
 * Owns the link to one server: a RestClient for HTTP calls and a SignalR hub connection for pushed
 * notifications. CreateConnection must run first to build the client; ConnectToHub then starts the
 * hub and moves the lock-guarded state to Connected. Hub messages are forwarded as the
 * NotificationReceived and LogoutReceived events. Every disconnect path goes through
 * DisconnectAsync, whether it is an explicit call, the hub closing or the client reporting an
 * invalid token. DisconnectAsync tears down the hub and raises Disconnected only on the first
 * transition out of Connected.
 */
using System.Threading.Tasks;
using Rallatro.Administration;
using Rallatro.Http;
using Rallatro.Interop;
using Rallatro.Properties;
using Rallatro.Utils;
using Microsoft.AspNetCore.SignalR;
using Microsoft.AspNetCore.SignalR.Client;
using System;
using System.Net;
using System.Net.Http;
using System.Threading;

namespace Rallatro.Networking.Transport
{
    internal class ServerConnection : IDisposable
    {
        private IDisposable _hubNotifyEvent;
        private IDisposable _hubDisconnectedEvent;
        private TimeSpan _timeout = TimeSpan.FromSeconds(30);
        internal HubConnection ServerHub { get; private set; }

        public RestClient Client { get; private set; }
        public event Func<string, Task> Reconnected;
        /// <summary>
        /// Changing the timeout replaces the client with a copy built for the new value and moves
        /// the invalid-token handler onto it, so the old client no longer triggers disconnects.
        /// </summary>
        public TimeSpan RequestTimeout
        {
            get => _timeout;
            set
            {
                _timeout = value;
                if (Client != null)
                {
                    var client = Client.CreateCopy(_timeout);
                    Client.InvalidTokenExceptionHandled -= Client_InvalidTokenExceptionHandled;
                    Client = client;
                    Client.InvalidTokenExceptionHandled += Client_InvalidTokenExceptionHandled;
                }
            }
        }
        public TimeSpan? ServerTimeout { get; set; }

        public ServerConnection()
        {
        }

        public event NotificationReceivedHandler NotificationReceived;
        public event DisconnectedHandler Disconnected;
        public event Action<DisconnectionCode> LogoutReceived;

        public void CreateConnection(Uri serverUri, ProxySettings proxy, Func<HttpClientHandler> handlerFactory)
        {
            if (proxy != null && proxy.Host == null)
                throw new ArgumentNullException("proxy.Host");

            // This class creates the handler only when no factory is given, and Dispose later
            // releases it; a handler produced by the factory is not stored here.
            if (handlerFactory == null)
            {
                _handler = new HttpClientHandler()
                {
                    AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate
                };
            }

            Client = handlerFactory != null ? new RestClient(handlerFactory) : new RestClient(proxy, _handler);
            Client.BaseAddress = serverUri ?? throw new ArgumentNullException(nameof(serverUri));
            Client.Timeout = RequestTimeout;
            Client.AcceptCompressed = true;
            Client.Version = RallatroRuntime.Version.Version;
            Client.InvalidTokenExceptionHandled += Client_InvalidTokenExceptionHandled;
            try
            {
                if (proxy != null)
                {
                    IsLocal = false;
                }
                else
                {
                    IsLocal = Client.BaseAddress.IsLoopback;
                }

            }
            catch (Exception)
            {
                Disconnect();
                throw;
            }
        } 
        /// <summary>
        /// This is async void, so the disconnect runs without the client waiting for it. The
        /// RallatroServerException becomes the exception passed to Disconnected.
        /// </summary>
        private async void Client_InvalidTokenExceptionHandled(object sender, RallatroServerException e)
        {
            await DisconnectAsync(e);
        }

        internal void SetToken(string token)
        {
            Client.SetToken(token);
        }

        private HttpClientHandler _handler;

        private ServerConnectionState connectionState;
        private object connectionStateSync = new object();
        public bool IsConnected
        {
            get { lock (connectionStateSync) { return connectionState == ServerConnectionState.Connected; } }
        }

        public void Disconnect()
        {
            // Blocks the calling thread until the asynchronous teardown finishes.
            DisconnectAsync(null).GetAwaiter().GetResult();
        }
        public async Task DisconnectAsync(Exception exception)
        {
            HandleDisconnect(exception);
            // The hub is taken and the property cleared before any await, and Closed is
            // unsubscribed first. As a result, the hub's own Closed event or a concurrent
            // disconnect finds no hub to stop again.
            var hub = ServerHub;
            ServerHub = null;
            if (hub != null)
            {
                hub.Closed -= _hub_Closed;
                await hub.StopAsync().ConfigureAwait(false);
                await hub.DisposeAsync().ConfigureAwait(false);
            }
            _hubNotifyEvent?.Dispose();
            _hubDisconnectedEvent?.Dispose();
        }


        private void HandleDisconnect(Exception exception)
        {
            lock (connectionStateSync)
            {
                // Only the caller that sees Connected goes on; later or concurrent calls return
                // here, so the client is disposed and Disconnected raised once per connection.
                if (connectionState != ServerConnectionState.Connected) return;
                connectionState = ServerConnectionState.NotConnected;
            }
            IsLocal = false;
            Client.Dispose();
            RaiseDisconnected(exception);
        }

        private void RaiseDisconnected(Exception exception)
        {
            // Events are suppressed once Dispose has finished; the disconnect that Dispose itself
            // performs still raises one.
            if (_isDisposed)
                return;
            Disconnected?.Invoke(exception);
        }

        /// <summary>
        /// Показывает локальное соединение или нет.
        /// </summary>
        /// <remarks>
        /// При подключении через прокси свойство будет принимать значение <see langword="false"/>, даже если удаленный узел - локальный.
        /// </remarks>
        public bool IsLocal { get; private set; }
        private bool _isDisposed;
        public void Dispose()
        {
            // Disconnects first so the hub is stopped; the _isDisposed flag ensures repeated
            // Dispose calls release the client and handler only once.
            if (IsConnected)
            {
                Disconnect();
            }
            if (!_isDisposed)
            {
                if (Client != null)
                {
                    Client.InvalidTokenExceptionHandled -= Client_InvalidTokenExceptionHandled;
                    Client.Dispose();
                }
                _handler?.Dispose();
                _isDisposed = true;
            }
        }

        internal async Task<string> ConnectToHub()
        {
            if (connectionState != ServerConnectionState.NotConnected) throw new InvalidOperationException(ServerConnectionErrors.Error_already_connected);
            ServerHub = Client.GetHub("api/v0.1/rpc/serverHub");
            if (ServerTimeout != null)
            {
                ServerHub.ServerTimeout = ServerTimeout.Value;
            }
            ServerHub.Closed += _hub_Closed;
            ServerHub.Reconnected += ServerHub_Reconnected;

            // The handles returned by On are kept so that DisconnectAsync can remove the
            // registrations.
            _hubNotifyEvent = ServerHub.On<Operation, NotificationParameters>("Notify", (op, param) =>
            {
                NotificationReceived?.Invoke(op, param.EntityType, param.EntityId, param.JsonData);
            });
            _hubDisconnectedEvent = ServerHub.On<DisconnectionCode>("Disconnected", (exitCode) =>
            {
                LogoutReceived?.Invoke(exitCode);
            });
            try
            {
                await ServerHub.StartAsync().ConfigureAwait(false);
            }
            catch (Exception ex) when (ex is HttpRequestException || ex is HubException)
            {
                // Transport and hub failures are rethrown as RequestConnectionException with text
                // built by ExceptionUtils.JoinMessages, and the state stays NotConnected.
                throw new RequestConnectionException(ExceptionUtils.JoinMessages(ex, " "));
            }
            lock (connectionStateSync)
            {
                connectionState = ServerConnectionState.Connected;
            }
            // Returns the hub's connection id to the caller; after an automatic reconnect,
            // Reconnected reports the new id.
            return ServerHub.ConnectionId;
        }

        private Task ServerHub_Reconnected(string connectionId)
        {
            return Reconnected?.Invoke(connectionId) ?? Task.CompletedTask;
        }

        private async Task _hub_Closed(Exception arg)
        {
            await DisconnectAsync(arg).ConfigureAwait(false);
        }
    }
}
