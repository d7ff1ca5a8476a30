/*
 * Manages one client session over a ServerConnection: connecting and logging in, tracking
 * outstanding requests, routing incoming messages and shutting down. Each request gets an id from
 * an incrementing counter and is added to requestList before it is sent.
 * connection_MessageReceived matches replies by that id, and a background thread counts down
 * request timeouts about once a second, failing and cancelling the requests that expire. Id 0
 * marks server notifications and -1 marks commands that expect no reply. A disconnect sets
 * sessionClosedEvent and fails every pending request, and it raises Closed if the session had
 * logged in.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using Rallatro.Networking.Transport;
using Rallatro.Interop;
using Rallatro.Common;
using Rallatro.Administration;
using Rallatro.Utils;

namespace Rallatro.Networking
{
    /// <summary>
    /// Сессия пользователя.
    /// </summary>
    internal class UserSession : IDisposable
    {
        /// <summary>
        /// Идентификатор запроса, с которым приходят уведомления сервера.
        /// </summary>
        private const int NotifyRequestId = 0;

        /// <summary>
        /// Идентификатор запроса для команд, не требующих ответа.
        /// </summary>
        private const int CommandRequestId = -1;

        /// <summary>
        /// Operation ids sent with messages. LogoutOperationId is also how
        /// ProcessNotificationMessage recognizes a server logout notification.
        /// </summary>
        private const int LoginOperationId = 1;
        private const int LogoutOperationId = 2;
        private const int CancelRequestsOperationId = 5;
        /// <summary>
        /// Passed as timeOut for the login request. The timeout loop decrements each pending
        /// request's countdown once per pass, and passes are roughly a second apart.
        /// </summary>
        private const int LoginTimeout = 30;

        private ServerConnection connection;
        /// <summary>
        /// Last issued request id, advanced with Interlocked.Increment. The first request gets 1,
        /// so ids stay clear of NotifyRequestId and CommandRequestId until the counter wraps past
        /// int.MaxValue.
        /// </summary>
        private int requestNumber = 0;
        /// <summary>
        /// Reason reported to Closed and to failed requests. It is set to ConnectionBreak before
        /// login. A server logout notification's ExitCode or a protocol violation overwrites it,
        /// and Close sets Normal when it forces the disconnect.
        /// </summary>
        private DisconnectionCode disconnectionCode = DisconnectionCode.Normal;
        /// <summary>
        /// True only between a successful login and the next disconnect. It gates
        /// ExecuteRequestAsync and decides whether Close sends a logout and whether Closed is
        /// raised.
        /// </summary>
        private bool isLoggedIn = false;
        /// <summary>
        /// Thread running RunTimeoutLoop. connection_Disconnected joins it when the session has
        /// been disposed.
        /// </summary>
        private Thread timeoutThread;
        /// <summary>
        /// Set by Dispose. If the connection is still up at that point, connection_Disconnected
        /// finishes the cleanup later.
        /// </summary>
        private bool isDisposed = false;

        /// <summary>
        /// Reports the login flag, so it is false while connecting and after any disconnect.
        /// </summary>
        public bool IsCreated
        {
            get { return isLoggedIn; }
        }

        public bool IsLocalConnection
        {
            get { return connection.IsLocal; }
        }

        //
        // Обьявления объектов синхронизации и синхронизируемых объектов.
        //
        private List<ExecuteRequestAsyncOperation> requestList = new List<ExecuteRequestAsyncOperation>(10);
        /// <summary>
        /// Lock for requestList, also held around every Set and Reset of requestListNotEmpty so the
        /// event always agrees with the list's count.
        /// </summary>
        private object requestListSync = new object();
        /// <summary>
        /// Signalled when the connection drops. It ends the timeout thread and releases Close's
        /// wait, and it is reset when a new connection succeeds.
        /// </summary>
        private ManualResetEvent sessionClosedEvent = new ManualResetEvent(false);
        /// <summary>
        /// Wakes the timeout thread while a request is pending. It is reset whenever the list
        /// becomes empty, so the thread blocks instead of polling an empty list.
        /// </summary>
        private ManualResetEvent requestListNotEmpty = new ManualResetEvent(false);

        public UserSession()
        {
            // The handlers attached here are removed only on disposal.
            connection = new ServerConnection();
            connection.MessageReceived += new MessageReceivedHandler(connection_MessageReceived);
            connection.Disconnected += new DisconnectedHandler(connection_Disconnected);
        }

        void connection_Disconnected(Exception exception)
        {
            // A protocol violation overrides whatever reason was recorded earlier.
            if (exception is ProtocolViolationException)
            {
                disconnectionCode = DisconnectionCode.ProtocolViolation;
            }

            // Signalled before the requests are failed, so the timeout thread and a waiting Close
            // see the session as closed as early as possible.
            sessionClosedEvent.Set();

            string details = "";
            if (exception != null)
            {
                details = exception.Message;
            }
            // Pending requests fail with the recorded reason. A null exception yields an empty
            // details string, because FailAllRequestsDueToDisconnect rejects null.
            FailAllRequestsDueToDisconnect(disconnectionCode, details);

            // After Dispose ran while still connected, the skipped cleanup happens here: detach
            // the handlers, wait for the timeout thread to exit, then dispose the event it waits
            // on. Joining is skipped when this handler runs on the timeout thread itself, since
            // joining the current thread would never return.
            if (isDisposed)
            {
                connection.MessageReceived -= new MessageReceivedHandler(connection_MessageReceived);
                connection.Disconnected -= new DisconnectedHandler(connection_Disconnected);

                Thread waitingThread = timeoutThread;
                if (waitingThread != null && waitingThread != Thread.CurrentThread)
                {
                    waitingThread.Join();
                }

                // Disposed only after the join, so the timeout thread no longer waits on it.
                sessionClosedEvent.Dispose();
            }

            // The flag is cleared before Closed is raised, so a second disconnect notification
            // does not raise Closed again.
            if (isLoggedIn)
            {
                isLoggedIn = false;
                OnClosed();
            }
        }

        #region Events

        /// <summary>
        /// Событие: клиент разорвал соединение с сервером.
        /// </summary>
        public event ClosedHandler Closed;

        /// <summary>
        /// Copies the delegate to a local so an unsubscribe on another thread between the null
        /// check and the call cannot cause a NullReferenceException.
        /// </summary>
        private void OnClosed()
        {
            ClosedHandler handler = Closed;
            if (handler != null)
            {
                handler(disconnectionCode);
            }
        }

        #endregion

        #region ProcessingIncomingMessages

        /// <summary>
        /// Получение сообщения - обработка ответа сервера.
        /// </summary>
        private void connection_MessageReceived(int operationId, int requestId, byte[] data)
        {
            // Request id 0 marks a server notification. Any other id is a reply to a request sent
            // by ExecuteRequestAsyncInternal.
            if (requestId != NotifyRequestId)
            {
                //
                // Обработка ответов сервера.
                //
                PropertyBag responseData = new PropertyBag(data);
                ProcessResponseMessage(operationId, requestId, responseData);
            }
            else
            {
                //
                // Обработка уведомлений сервера.
                //
                PropertyBag notifyData = new PropertyBag(data);
                ProcessNotificationMessage(operationId, notifyData);
            }
        }

        /// <summary>
        /// Removes and returns the pending request with the given id, or null when none matches,
        /// for example a reply arriving after its request timed out or was cancelled. It resets
        /// requestListNotEmpty whenever the list ends up empty, even if nothing was removed.
        /// </summary>
        private ExecuteRequestAsyncOperation InterlockedFindRemoveRequest(int requestId)
        {
            ExecuteRequestAsyncOperation request = null;
            lock (requestListSync)
            {
                foreach (ExecuteRequestAsyncOperation item in requestList)
                {
                    if (item.RequestId == requestId)
                    {
                        request = item;
                        break;
                    }
                }
                if (request != null)
                {
                    requestList.Remove(request);
                }
                if (requestList.Count == 0)
                {
                    requestListNotEmpty.Reset();
                }
            }
            return request;
        }

        private void ProcessResponseMessage(
            int operationId, 
            int requestId, 
            PropertyBag responseData)
        {
            //
            // Находим завершенный запрос и удаляем из коллекции.
            //
            ExecuteRequestAsyncOperation request = InterlockedFindRemoveRequest(requestId);
            // A reply whose request is no longer in the list is dropped silently.
            if (request != null)
            {
                //
                // Если обнаружена ошибка запроса, генерируем внутрений
                // ексепшн RequestProcessingException, который будет
                // перенаправлен в точку вызова запроса.
                //
                if (IsPropertyBagWithError(responseData))
                {
                    // Error replies carry __ErrorCode and __ErrorDescription.
                    // FailRequestDueToProcessingError maps the code to a RequestProcessingError.
                    int errorCode = (int)responseData.ReadProperty(
                        "__ErrorCode", 
                        (int)0);

                    string errorMessage = (string)responseData.ReadProperty(
                        "__ErrorDescription", 
                        "<Отсутствует поле __ErrorDescription>");

                    FailRequestDueToProcessingError(request, errorMessage, errorCode);
                }
                else
                {
                    // On success the request completes with the whole reply bag as its result.
                    request.SetCompleted(null, responseData);
                }
            }
        }

        private void ProcessNotificationMessage(int operationId, PropertyBag notifyData)
        {
            //
            // Это уведомление о разрыве соединения клиентом?
            // Формат сообщения: PropertyBag{ ExitCode = DisconnectionCode }
            //
            if (operationId == LogoutOperationId)
            {
                // A logout notification only records the server's reason. The disconnect that
                // follows reports it through Closed and the failed requests.
                ProcessLogoutMessage(notifyData);
                return;
            }

            //
            // Получены данные об объекте, по а основе которого
            // создается объект синхронизации. На клиент будут приходить
            // уведомления только об этом объекте.
            //
            int subscriberId = (int)notifyData.ReadProperty("SubscriberEntityID", -1);
            // Entity fields that are absent default to -1. The handler receives the type before
            // the id.
            int subscriberType = (int)notifyData.ReadProperty("SubscriberEntityTypeID", -1);

            OnNotificationReceived(operationId, subscriberType, subscriberId, notifyData);
        }

        private void ProcessLogoutMessage(PropertyBag notifyData)
        {
            // ExitCode must be a boxed byte, because unboxing any other numeric type throws
            // InvalidCastException.
            disconnectionCode = (DisconnectionCode)(byte)notifyData["ExitCode"];
        }

        #endregion

        #region Notifications

        /// <summary>
        /// Получение уведомления от сервера.
        /// </summary>
        public event NotificationReceivedHandler NotificationReceived;

        private void OnNotificationReceived(
            int operationId,
            int entityType,
            int entityId,
            PropertyBag notificationData)
        {
            // Local copy for the same reason as in OnClosed.
            NotificationReceivedHandler handler = NotificationReceived;
            if (handler != null)
            {
                handler(operationId, entityType, entityId, notificationData);
            }
        }

        #endregion

        #region RequestProcessing

        /// <summary>
        /// Создает запрос на выполнение операции.
        /// </summary>
        /// <remarks>
        /// Метод кидает ексепшн <see cref="NoConnectionException"/>, если соединение с
        /// сервером отсутствует.
        /// </remarks>
        internal ExecuteRequestAsyncOperation ExecuteRequestAsync(
            int operationId,
            PropertyBag requestData,
            int timeOut,
            AsyncOperationCallback callback,
            object userState,
            ISynchronizeInvoke synchronizeInvoke)
        {
            // Only this public path checks the login flag. Login goes through
            // ExecuteRequestAsyncInternal because the flag is still false during login.
            if (!isLoggedIn)
            {
                throw new NoConnectionException();
            }
            return ExecuteRequestAsyncInternal(operationId, requestData, timeOut, callback, userState, synchronizeInvoke);
        }

        /// <summary>
        /// НЕ вызывает ексепшн <see cref="NoConnectionException"/> при отсутствии соединения с сервером.
        /// </summary>
        private ExecuteRequestAsyncOperation ExecuteRequestAsyncInternal(
            int operationId,
            PropertyBag requestData,
            int timeOut,
            AsyncOperationCallback callback,
            object userState,
            ISynchronizeInvoke synchronizeInvoke)
        {
            if (requestData == null)
            {
                throw new ArgumentNullException("requestData");
            }

            // Atomic so that concurrent callers never receive the same id.
            int requestId = Interlocked.Increment(ref requestNumber);

            //
            // Создаем операцию.
            //
            ExecuteRequestAsyncOperation request = new ExecuteRequestAsyncOperation(
                operationId,
                requestId,
                timeOut, this,
                callback, 
                userState, 
                synchronizeInvoke);

            //
            // Записываем ее для дальнейшего ожидания ответа.
            //
            lock (requestListSync)
            {
                // Registered before sending, so a reply that arrives right after SendMessage can
                // already be matched.
                requestList.Add(request);
                requestListNotEmpty.Set();
            }

            //
            // Отсылаем сообщение.
            // Если не удалось, то сбрасываем все изменения в защищенных данных.
            //
            try
            {
                connection.SendMessage(operationId, requestId, requestData.Contents);
            }
            catch (Exception e)
            {
                // On send failure the request is unregistered and cleaned up, so the timeout
                // thread never fails it later.
                lock (requestListSync)
                {
                    requestList.Remove(request);
                    if (requestList.Count == 0)
                    {
                        requestListNotEmpty.Reset();
                    }
                }
                request.Cleanup();

                // An InvalidOperationException from the connection is reported as no connection.
                // Any other exception propagates unchanged.
                if (e is InvalidOperationException)
                {
                    throw new NoConnectionException();
                }
                throw;
            }

            return request;
        }

        /// <summary>
        /// Переводит все запросы в списке в состояние FAILED с ошибкой
        /// <see cref="RequestDisconnectException"/>.
        /// </summary>
        private void FailAllRequestsDueToDisconnect(DisconnectionCode disconnectionCode, string details)
        {
            // When details is not empty it follows a blank line, giving the reason text, then
            // "\r\n\r\n", then the exception message from the disconnect.
            if (details == null)
            {
                throw new ArgumentNullException("details");
            }

            lock (requestListSync)
            {
                string message = string.Format("Потеряно соединение с сервером. Причина: {0}.", EnumUtils.GetDescription(disconnectionCode));
                if (details.Length > 0)
                {
                    message += "\r\n\r\n" + details;
                }

                // One exception instance is shared by all the failed requests.
                RequestDisconnectException exception = new RequestDisconnectException(
                    message, disconnectionCode);

                foreach (ExecuteRequestAsyncOperation request in requestList)
                {
                    request.SetCompleted(exception, null);
                }
                // The list is cleared under the same lock, so later replies for these ids find
                // nothing and are dropped.
                requestList.Clear();
                requestListNotEmpty.Reset();
            }
        }

        /// <summary>
        /// A missing __ErrorCode or a value of 0 means success. The cast requires a boxed int.
        /// </summary>
        private static bool IsPropertyBagWithError(PropertyBag propertyBag)
        {
            return propertyBag.Contains("__ErrorCode") 
                && (int)propertyBag["__ErrorCode"] != 0;
        }

        /// <summary>
        /// Срабатывает по таймауту (устанавливает запросу статус
        /// <see cref="AsyncOperationState.Failed"/> с ошибкой
        /// <see cref="RequestTimeoutException"/>).
        /// </summary>
        private static void FailRequestDueToTimeout(ExecuteRequestAsyncOperation request)
        {
            // The operation title is the description of the request's operation id taken as an
            // Operation value.
            string message = string.Format(
                "Вышел таймаут на выполнение запроса \"{0}\".", 
                GetOperationTitle(request.OperationId));
            RequestTimeoutException exception = new RequestTimeoutException(
                message, 
                request.OperationId);
            request.SetCompleted(exception, null);
        }

        private static void FailRequestDueToProcessingError(
            ExecuteRequestAsyncOperation request,
            string errorMessage,
            int errorCode)
        {
            RequestProcessingError error = (RequestProcessingError)errorCode;

            string detailMessage;
            // Only unhandled server exceptions get a generic prefix. Other error kinds pass the
            // server text on unchanged.
            if (error == RequestProcessingError.UnhandledException)
            {
                detailMessage = "Ошибка при выполнении запроса на сервере.\r\n" + errorMessage;
            }
            else
            {
                detailMessage = errorMessage;
            }

            RequestProcessingException exception = new RequestProcessingException(
                detailMessage, error, request.OperationId);
            request.SetCompleted(exception, null);
        }

        #endregion

        #region InternalOperations

        #region CancelRequest

        /// <summary>
        /// Tells the server to drop the request, ignoring a lost connection, then removes it
        /// locally so a later reply or timeout no longer touches it. Removing a request that is
        /// already gone changes nothing.
        /// </summary>
        internal void CancelRequestInternal(ExecuteRequestAsyncOperation request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            try
            {
                SendCancelRequestCommand(request.RequestId);
            }
            catch (NoConnectionException) {}

            lock (requestListSync)
            {
                requestList.Remove(request);
                if (requestList.Count == 0)
                {
                    requestListNotEmpty.Reset();
                }
            }
        }

        /// <summary>
        /// Called from the timeout thread, where an exception would end the loop, so every failure
        /// is swallowed.
        /// </summary>
        private void SendCancelRequestCommandNoFail(int requestId)
        {
            try
            {
                SendCancelRequestCommand(requestId);
            }
            catch {}
        }

        private void SendCancelRequestCommand(int requestId)
        {
            // When the connection is down, nothing is sent and no exception is thrown.
            if (connection.IsConnected)
            {
                PropertyBag requestData = new PropertyBag();
                // The payload is an array of request ids, here holding a single id.
                requestData["CancelRequests"] = new int[] { requestId };
                SendCommand(CancelRequestsOperationId, requestData);
            }
        }

        #endregion

        #region SendCommand

        /// <summary>
        /// Sent with CommandRequestId and never added to requestList, so no reply is awaited.
        /// </summary>
        internal void SendCommand(int operationId, PropertyBag requestData)
        {
            if (requestData == null)
            {
                throw new ArgumentNullException("requestData");
            }
            try
            {
                connection.SendMessage(operationId, CommandRequestId, requestData.Contents);
            }
            catch (InvalidOperationException)
            {
                throw new NoConnectionException();
            }
        }

        #endregion

        #region CreateSession

        public CreateUserSessionAsyncOperation CreateAsync(
            string host,
            ushort port, 
            ProxySettings proxy,
            AuthenticationInfo authInfo, 
            AsyncOperationCallback callback,
            object userState)
        {
            // Guards only against a completed login. The connect and login steps continue
            // asynchronously in connection_ConnectAsyncCallback.
            if (isLoggedIn)
            {
                throw new InvalidOperationException("Сессия уже создана.");
            }

            CreateUserSessionAsyncOperation operation = new CreateUserSessionAsyncOperation(
                authInfo, 
                callback, 
                userState);
            try
            {
                // The session operation is passed as the connect call's user state, which is how
                // the callback finds it.
                operation.ConnectAsyncOperation = connection.ConnectAsync(
                    host, port, proxy, connection_ConnectAsyncCallback, operation);

                return operation;
            }
            catch
            {
                // If ConnectAsync throws synchronously, the operation is cleaned up and the
                // exception is rethrown to the caller.
                operation.Cleanup();
                throw;
            }
        }

        /// <summary>
        /// Runs when the socket connect finishes and goes through these steps in order: end the
        /// connect, start the timeout thread, check for cancellation, then log in. Each failure
        /// completes the session operation with the exception, disconnecting first wherever the
        /// socket may still be open.
        /// </summary>
        private void connection_ConnectAsyncCallback(AsyncOperation connectOperation)
        {
            CreateUserSessionAsyncOperation operation =
                (CreateUserSessionAsyncOperation)connectOperation.UserState;

            //
            // Коннектим сокет.
            //
            try
            {
                ((ConnectAsyncOperation)connectOperation).EndConnect();
            }
            catch (OperationCanceledException exception)
            {
                operation.SetCompleted(exception, null);
                return;
            }
            catch (Exception exception)
            {
                operation.SetCompleted(exception, null);
                return;
            }

            //
            // Стартуем триду для отсечения таймаутов на выполнение запросов.
            //
            sessionClosedEvent.Reset();
            try
            {
                StartTimeoutThread();
            }
            catch (Exception exception)
            {
                // The socket is already open here, so it is closed before the failure is reported.
                connection.Disconnect();
                operation.SetCompleted(exception, null);
                return;
            }

            //
            // Если операция отменена, то нужно принудительно отключиться.
            //
            if (operation.IsCanceled)
            {
                // Cancellation is checked once the socket is up. The connection is closed before
                // the operation is reported as cancelled.
                connection.Disconnect();
                operation.SetCancelled();
                return;
            }

            //
            // Непосредственно залогиниваемся.
            //
            UserSessionInformation sessionInformation = null;

            // A drop during login is reported as a connection break unless a logout notification
            // or a protocol violation supplies another reason.
            disconnectionCode = DisconnectionCode.ConnectionBreak;

            try
            {
                sessionInformation = Login(operation);
            }
            catch (OperationCanceledException cancelException)
            {
                connection.Disconnect();
                operation.SetCompleted(cancelException, null);
                return;
            }
            catch (RequestDisconnectException disconnectException)
            {
                // A disconnect means the socket is already gone, so this path makes no Disconnect
                // call.
                operation.SetCompleted(disconnectException, null);
                return;
            }
            catch (Exception exception)
            {
                connection.Disconnect();
                // Server-side user errors are rewrapped as RallatroException carrying only the
                // message. Other failures pass through as they are.
                if (exception is RequestProcessingException 
                    && (exception as RequestProcessingException).ErrorCode == RequestProcessingError.UserError)
                {
                    RallatroException loginException = new RallatroException(exception.Message);
                    operation.SetCompleted(loginException, null);
                }
                else
                {
                    operation.SetCompleted(exception, null);
                }
                return;
            }

            // Set before completing, so the completion callback can already issue requests through
            // ExecuteRequestAsync.
            isLoggedIn = true;
            operation.SetCompleted(null, sessionInformation);
        }

        private UserSessionInformation Login(CreateUserSessionAsyncOperation operation)
        {
            // Only basic credentials are accepted. Any other AuthenticationInfo type fails this
            // cast, and the general catch in the callback reports the error.
            BasicAuthenticationInfo basicAuthInfo = (BasicAuthenticationInfo)operation.AuthInfo;

            PropertyBag requestData = new PropertyBag();
            requestData["AccountLogin"] = basicAuthInfo.Login;
            requestData["AccountPassword"] = SecureStringHelper.ConvertToUnsecureString(basicAuthInfo.Password);
            requestData["ClientBuild"] = RallatroRuntime.Version.BuildNumber;
            requestData["IPAddress"] = "127.0.0.1";

            try
            {
                // A NoConnectionException from sending becomes a RequestDisconnectException, so
                // the callback treats it as a connection that is already closed.
                operation.LoginOperation = ExecuteRequestAsyncInternal(
                    LoginOperationId,
                    requestData,
                    LoginTimeout,
                    null,
                    null,
                    null);
            }
            catch (NoConnectionException)
            {
                throw new RequestDisconnectException(
                    "Соединение было прервано.",
                    DisconnectionCode.ConnectionBreak);
            }

            PropertyBag responseData = operation.LoginOperation.EndExecuteRequest();
            
            // An empty or missing ErrorMessage means the login succeeded. Any text becomes an
            // AuthorizationFailedException.
            string loginError = (string)responseData.ReadProperty("ErrorMessage", "");
            if (loginError.Length > 0)
            {
                throw new AuthorizationFailedException(string.Format("Не удалось войти в систему. {0}.", loginError));
            }

            // Required reply fields, each cast to the exact boxed type it must hold.
            int sessionId = (int)responseData["ClientSessionID"];
            int userId = (int)responseData["AccountID"];
            string serverVersion = (string)responseData["ServerVersion"];
            int serverBuild = (int)responseData["ServerBuild"];
            DateTime serverTime = (DateTime)responseData["SystemTime"];

            VersionInformation serverVersionInfo =
                new VersionInformation(serverVersion, serverBuild);

            return new UserSessionInformation(
                sessionId,
                userId,
                serverVersionInfo,
                serverTime);
        }

        #endregion

        #region CloseSession

        private void Logout()
        {
            //
            // После этого сервер пришлет уведомление о логауте, и соединение будет закрыто.
            //            
            SendCommand(LogoutOperationId, new PropertyBag());
        }

        /// <summary>
        /// logoutTimeout is in milliseconds, as WaitOne takes it. For example, 5000 waits up to
        /// five seconds for the server to close the session before it is forced closed.
        /// </summary>
        public void Close(int logoutTimeout)
        {
            //
            // Если команду логаута удалось отправить, ждем закрытия сессии.
            // Если сервер не ответил за отведенное время, закрываем соединение
            // принудительно. Если команду отправить не удалось, соединение
            // с сервером уже отсутствует.
            //
            if (isLoggedIn)
            {
                try
                {
                    Logout();
                }
                catch (NoConnectionException)
                {
                    // Sending failed because the connection is gone, so nothing is left to close.
                    return;    // Закончена дальнейшая работа метода.
                }

                if (!sessionClosedEvent.WaitOne(logoutTimeout))
                {
                    // A forced close after a logout was sent is still reported as a normal
                    // disconnect.
                    disconnectionCode = DisconnectionCode.Normal;
                    CloseForce();
                }
            }
            else
            {
                // When not logged in, for example while login is still in progress, the connection
                // is simply dropped.
                CloseForce();
            }
        }

        internal void CloseForce()
        {
            connection.Disconnect();
        }

        #endregion

        #region SessionTimeout

        private void StartTimeoutThread()
        {
            timeoutThread = new Thread(TimeoutThreadStart);
            // Background, so it cannot keep the process alive.
            timeoutThread.IsBackground = true;
            timeoutThread.Name = "UserSession Timeout Thread";
            timeoutThread.Start();
        }

        private void TimeoutThreadStart()
        {
            RunTimeoutLoop();
        }

        /// <summary>
        /// Alternates between blocking on the two events and, while requests exist, a countdown
        /// pass about once a second. For example, a request with countdown 3 drops to 2 on the
        /// first pass and to 1 on the second. On the third pass it is removed, failed with
        /// RequestTimeoutException and cancelled on the server. The thread ends once
        /// sessionClosedEvent is signalled.
        /// </summary>
        private void RunTimeoutLoop()
        {
            while (true)
            {
                //
                // На каждой итерации цикла ожидаем, пока в списке активных
                // запросов будет хотя бы один элемент либо когда сессия будет
                // закрыта.
                //
                WaitHandle[] waitHandles = new WaitHandle[2] 
                { 
                    sessionClosedEvent, 
                    requestListNotEmpty 
                };
                // WaitAny returns the lowest signalled index, so a closed session takes priority
                // over pending requests.
                int eventRaised = WaitHandle.WaitAny(waitHandles);

                //
                // Сессия закрыта.
                //
                if (eventRaised == 0)
                {
                    return;
                }

                bool requestListEmpty = false;
                do
                {
                    List<ExecuteRequestAsyncOperation> expiredRequestList = new List<ExecuteRequestAsyncOperation>();
                    lock (requestListSync)
                    {
                        //
                        // Если список запросов пуст - возвращаемся к ожиданию.
                        //
                        if (requestList.Count == 0)
                        {
                            requestListEmpty = true;
                            // break leaves the do-while with requestListEmpty set, which returns
                            // the thread to the blocking wait.
                            break;
                        }

                        //
                        // Определяем запросы с истекшим таймаутом.
                        //
                        foreach (ExecuteRequestAsyncOperation request in requestList)
                        {
                            // A countdown of 1 or less expires on this pass and is pinned to 0.
                            if (request.TimeoutСountdown > 1)
                            {
                                request.TimeoutСountdown -= 1;
                            }
                            else
                            {
                                request.TimeoutСountdown = 0;
                                expiredRequestList.Add(request);
                            }
                        }

                        //
                        // Убираем запросы с истекшим таймаутом их списка.
                        //
                        foreach (ExecuteRequestAsyncOperation request in expiredRequestList)
                        {
                            requestList.Remove(request);
                        }

                        if (requestList.Count == 0)
                        {
                            requestListNotEmpty.Reset();
                        }
                    }

                    // Failing and cancelling happen outside the lock, so completion callbacks and
                    // network sends do not hold up the request list.
                    foreach (ExecuteRequestAsyncOperation request in expiredRequestList)
                    {
                        FailRequestDueToTimeout(request);
                    }
                    foreach (ExecuteRequestAsyncOperation request in expiredRequestList)
                    {
                        SendCancelRequestCommandNoFail(request.RequestId);
                    }
                }
                while (!sessionClosedEvent.WaitOne(1000));

                // Reaching here without the empty flag means the one-second wait saw the session
                // close, so the thread exits.
                if (!requestListEmpty)
                {
                    return;
                }
            }
        }

        private static string GetOperationTitle(int operationId)
        {
            return EnumUtils.GetDescription((Operation)operationId);
        }

        #endregion

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Освобождает ресурсы сессии.
        /// </summary>
        public void Dispose()
        {
            // Repeated calls do nothing.
            if (!isDisposed)
            {
                // With the connection already down, the handlers and the event are released here.
                // Otherwise connection_Disconnected releases them, on seeing isDisposed, once the
                // connection drops.
                if (!connection.IsConnected)
                {
                    connection.MessageReceived -= new MessageReceivedHandler(connection_MessageReceived);
                    connection.Disconnected -= new DisconnectedHandler(connection_Disconnected);

                    sessionClosedEvent.Dispose();
                }

                isDisposed = true;

                // isDisposed is set before this call, so a Disconnected raised after it takes the
                // disposal path.
                connection.Dispose();
            }
        }

        #endregion
    }
}
