/*
 * Serves one connected client on its own thread. It reads whole messages and raises
 * MessageReceived for each one, while other threads can send to the client through SendMessage.
 * The loop ends when the client closes the pipe, a read or handler fails, or Stop sets the
 * terminate event. The session then disconnects and disposes the pipe it owns and raises Exited.
 */
using System;
using System.IO;
using System.IO.Pipes;
using System.Security.Principal;
using System.Threading;
using NLog;
using Rallatro.UpdateService.Control;

namespace Rallatro.UpdateService.Control
{
    /// <summary>
    /// Реализует функционал взаимодействия с клиентом по именованному каналу.
    /// </summary>
    class PipeSession : ISession
    {
        private static readonly NLog.ILogger logger = NLog.LogManager.GetCurrentClassLogger();

        private Thread thread;
        private ManualResetEvent terminateEvent;
        private NamedPipeServerStream pipe;
        private object pipeSync = new object();

        public PipeSession(NamedPipeServerStream pipe)
        {
            if (pipe == null)
                throw new ArgumentNullException("pipe");

            if (logger == null)
                throw new ArgumentNullException(nameof(logger));
            
            // Only an already connected pipe is accepted; the session never waits for a connection
            // itself.
            if (!pipe.IsConnected)
                throw new InvalidOperationException("Канал не открыт.");

            this.pipe = pipe;
	        terminateEvent = new ManualResetEvent(false);
            thread = new Thread(ThreadStart);
            thread.Name = "Client Thread";
        }

        public void Run()
        {
            if (thread.ThreadState != ThreadState.Unstarted)
                throw new InvalidOperationException("Поток уже запущен.");

            thread.Start();
        }

        #region Stop

        /// <summary>
        /// Посылает сигнал о необходимости выхода из потока.
        /// </summary>
        public void Stop()
        {
            if (thread.IsAlive)
            {
                terminateEvent.Set();
                // A handler running on this session's thread may call Stop, and joining itself
                // would deadlock, so in that case it only signals.
                if (thread != Thread.CurrentThread)
                    thread.Join();
            }
        }

        #endregion

        #region Thread

        private void ThreadStart()
        {
            try
            {
                RunLoop();
            }
            catch (Exception ex)
            {
                // Exceptions from a read or from a MessageReceived handler end the session the
                // same way a normal exit does.
                logger.Error("Необработанное исключение в потоке именованного канала.\r\n" + ex.Message);
            }

            // Cleanup runs on every exit path. Exited is raised only after the pipe is disposed.
            if (pipe.IsConnected)
                pipe.Disconnect();
            pipe.Dispose();
            OnExited();
        }

        private void RunLoop()
        {
            while (true)
            {
                // null means either termination or end of stream. Handlers run on this thread, so
                // the next read waits until they return.
                var messageData = ReadMessage();
                if (messageData == null)
                    break;
                OnMessageReceived(messageData);
            }
        }

        #endregion

        #region GetClientIdentity

        /// <summary>
        /// Возвращает учетную запись клиента, подключенного к каналу.
        /// </summary>
        public WindowsIdentity GetClientIdentity()
        {
            WindowsIdentity identity = null;
            // RunAsClient impersonates the client while the delegate runs, so GetCurrent returns
            // the client's identity rather than the service's.
            pipe.RunAsClient(() => { identity = WindowsIdentity.GetCurrent(); });
            return identity;
        }

        #endregion

        #region ReadMessage

        private byte[] ReadMessage()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // A message larger than the 256 KiB buffer is assembled from several reads in
                // message mode. For example, a 600 KiB message arrives as 256 + 256 + 88 KiB and
                // is returned as one 600 KiB array.
                var buffer = new byte[256 * 1024];

                do
                {
                    var waitHandle = pipe.BeginRead(buffer, 0, buffer.Length, null, null);

                    int multipleWait = WaitHandle.WaitAny(new WaitHandle[] {waitHandle.AsyncWaitHandle, terminateEvent});
                    // Index 1 is the terminate event. The pending read is abandoned, and
                    // ThreadStart closes the pipe afterwards.
                    if (multipleWait == 1)
                        return null;

                    int count = (int) pipe.EndRead(waitHandle);
                    // A zero-byte read means the client closed its end.
                    if (count == 0)
                        return null;
                    ms.Write(buffer, 0, count);
                } while (pipe.ReadMode == PipeTransmissionMode.Message && !pipe.IsMessageComplete); // в байтовом режиме сообщение приходит одним чтением

                return ms.ToArray();
            }
        }

        #endregion

        #region SendMessage

        /// <summary>
        /// Отсылает сообщение клиенту.
        /// </summary>
        public void SendMessage(byte[] messageData)
        {
            if (messageData == null)
                throw new ArgumentNullException("messageData");
            if (messageData.Length == 0)
                throw new ArgumentException("Длина сообщения не может быть равна 0.", "messageData");
            if (!pipe.IsConnected)
                throw new InvalidOperationException("Отсутствует соединение.");

            // Ipc reply tasks and broadcasts may call this from different threads at once; the
            // lock keeps their writes from interleaving on the pipe.
            lock (pipeSync)
            {
                pipe.Write(messageData, 0, messageData.Length);
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Происходит, когда по каналу приходит новое сообщение.
        /// </summary>
        public event MessageReceivedHandler MessageReceived;

        /// <summary>
        /// Происходит при завершении потока управления каналом.
        /// </summary>
        public event EventHandler Exited;

        private void OnMessageReceived(byte[] messageData)
        {
            if (MessageReceived != null)
            {
                var e = new MessageReceivedEventArgs(messageData);
                MessageReceived(this, e);
            }
        }

        private void OnExited()
        {
            if (Exited != null)
                Exited(this, EventArgs.Empty);
        }

        #endregion
    }
}
