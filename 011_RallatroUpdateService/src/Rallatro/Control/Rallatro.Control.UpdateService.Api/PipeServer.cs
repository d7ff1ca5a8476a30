/*
 * Accepts named-pipe clients on a dedicated thread and hands each connection to its own
 * PipeSession. RunLoop takes a slot from a semaphore sized by maxInstanceCount, creates a pipe
 * instance and waits for a client or for the terminate event. Once a client connects, it starts a
 * session; the slot is returned when that session raises Exited. Sessions are kept in a locked
 * list, so BroadcastMessage can write to all of them and shutdown can stop them. Call Run once,
 * then Stop.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO.Pipes;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using NLog;
using Rallatro.UpdateService.Control;

namespace Rallatro.UpdateService.Control
{
    /// <summary>
    /// Реализация именованного канала на стороне сервера.
    /// </summary>
    class PipeServer
    {
        private static readonly NLog.ILogger logger = NLog.LogManager.GetCurrentClassLogger();

        private string pipeName;
        private PipeSecurity pipeSecurity;
        /// <summary>
        /// Either a positive limit or -1 for no limit. The value also goes to the pipe constructor,
        /// and -1 leaves the semaphore null.
        /// </summary>
        private int maxInstanceCount;
        private Thread thread;
        /// <summary>
        /// Manual reset, so once set it stays signalled for both the slot wait and the connection
        /// wait.
        /// </summary>
        private ManualResetEvent terminateEvent;
        private Semaphore instanceCountSemaphore;
        /// <summary>
        /// Sessions add and remove themselves from other threads, so this list is only touched
        /// under controlThreadListSync.
        /// </summary>
        private List<PipeSession> controlThreadList = new List<PipeSession>();
        private object controlThreadListSync = new object();
        private AutoResetEvent controlThreadExitedEvent = new AutoResetEvent(false);

        /// <summary>
        /// Создает экземпляр и подготавливает поток прослушивания запросов со стороны клиента.
        /// </summary>
        /// <param name="pipeName">Имя канала, уникально идентифицирующее канал в системе.</param>
        /// <param name="maxInstanceCount">Максимальное количество подключений, которые могут обрабатываться одновременно.</param>
        /// <param name="pipeSecurity">Список управления доступом к каналу.</param>
        public PipeServer(string pipeName, int maxInstanceCount, PipeSecurity pipeSecurity)
        {
            if (pipeName == null)
                throw new ArgumentNullException("pipeName");

            if (pipeName.Trim().Length == 0)
                throw new ArgumentException("Имя канала не может быть пустым", "pipeName");

            // For example, 10 allows ten clients at a time and -1 allows any number, while 0 or -5
            // is rejected.
            if (maxInstanceCount <= 0 && maxInstanceCount != -1)
                throw new ArgumentOutOfRangeException("maxInstanceCount", maxInstanceCount, "Максимальное количество экземпляров канала задано неверно.");

            this.pipeName = pipeName;
            this.maxInstanceCount = maxInstanceCount;
            this.pipeSecurity = pipeSecurity ?? throw new ArgumentNullException("pipeSecurity");

            if (maxInstanceCount != -1)
                instanceCountSemaphore = new Semaphore(maxInstanceCount, maxInstanceCount);
            terminateEvent = new ManualResetEvent(false);
            thread = new Thread(ThreadStart);
            thread.Name = "Pipe Server Thread";
        }

        public void Run()
        {
            // A thread starts only once, so calling Run after Stop also throws.
            if (thread.ThreadState != ThreadState.Unstarted)
                throw new InvalidOperationException("Поток уже запущен.");

            thread.Start();
        }

        #region Stop

        /// <summary>
        /// Запускает процедуру выхода из потока.
        /// </summary>
        public void Stop()
        {
            if (thread.IsAlive)
            {
                terminateEvent.Set();
                // Joining its own thread would deadlock, so a Stop called on the server thread
                // only signals.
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
                logger.Error("Необработанное исключение в потоке сервера именованных каналов.\r\n" + ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Ожидает подключения клиента, создает отдельный поток управления
        /// и сразу приступает к ожиданию следующего подключения.
        /// </summary>
        private void RunLoop()
        {
            while (true)
            {
                if (maxInstanceCount != -1)
                {
                    // WaitAny returns the index of the signalled handle, so 1 means terminate.
                    // With a limit of 10 and ten open sessions, this blocks until
                    // controlThread_Exited releases a slot.
                    var multipleWait = WaitHandle.WaitAny(new WaitHandle[] {instanceCountSemaphore, terminateEvent});
                    if (multipleWait == 1)
                        break;
                }

                // 1 MiB for both the inbound and the outbound buffer of each pipe instance.
                int bufferSize = 1 * 1024 * 1024;
                var pipe = CreatePipe(bufferSize, pipeSecurity);
                try
                {
                    if (!WaitForClientConnection(pipe))
                    {
                        pipe.Dispose(); // иначе канал, ждущий подключения, остается открытым после остановки сервера
                        break;
                    }
                    // From here the session owns the pipe and disposes it when its thread ends.
                    RunNewControlThread(pipe);
                }
                catch
                {
                    // On failure the new pipe is closed and the slot taken above is returned
                    // before ThreadStart logs the exception.
                    pipe.Dispose();
                    if (maxInstanceCount != -1)
                        instanceCountSemaphore.Release();
                    throw;
                }
            }

            // A copy is iterated because every stopped session removes itself from the list in
            // controlThread_Exited while this loop runs.
            var threads = GetSessionList();
            foreach (var thread in threads)
            {
                thread.Stop();
            }
        }

        private PipeSession[] GetSessionList()
        {
            lock (controlThreadListSync)
            {
                return this.controlThreadList.ToArray();
            }
        }

        #endregion

        /// <summary>
        /// Отправляет сообщение всем подключенным клиентам.
        /// </summary>
        public void BroadcastMessage(byte[] messageData)
        {
            // Iterates a snapshot, so a session that exits meanwhile may still be written to. That
            // error is logged like any other, and the remaining sessions still receive the
            // message.
            var sessions = GetSessionList();
            foreach (var session in sessions)
            {
                try
                {
                    session.SendMessage(messageData);
                }
                catch (Exception ex)
                {
                    logger.Error("Ошибка при отправке широковещательного сообщения. " + ex.Message);
                }
            }
        }

        #region WaitForClientConnection

        private bool WaitForClientConnection(NamedPipeServerStream pipe)
        {
            // The connection is awaited asynchronously, which needs PipeOptions.Asynchronous, so
            // that the terminate event can interrupt the wait.
            var asyncResult = pipe.BeginWaitForConnection(null, null);
            int multipleWait = WaitHandle.WaitAny(new WaitHandle[] {asyncResult.AsyncWaitHandle, terminateEvent});
            if (multipleWait == 1)
                return false;
            pipe.EndWaitForConnection(asyncResult);
            return true;
        }

        #endregion

        #region RunNewControlThread

        private void RunNewControlThread(NamedPipeServerStream pipe)
        {
            // Handlers are attached and the session is listed before Run. A session that ends at
            // once still reaches controlThread_Exited and finds itself in the list.
            var session = new PipeSession(pipe);
            session.MessageReceived += controlThread_MessageReceived;
            session.Exited += controlThread_Exited;
            lock (controlThreadListSync)
            {
                controlThreadList.Add(session);
            }

            session.Run();
        }

        /// <summary>
        /// Runs on the exiting session's thread. It detaches the handlers, removes the session from
        /// the list and frees its slot for RunLoop.
        /// </summary>
        private void controlThread_Exited(object sender, EventArgs e)
        {
            var session = (PipeSession) sender;
            session.MessageReceived -= controlThread_MessageReceived;
            session.Exited -= controlThread_Exited;
            lock (controlThreadListSync)
            {
                controlThreadList.Remove(session);
            }

            if (maxInstanceCount != -1)
                instanceCountSemaphore.Release();
        }

        #endregion

        #region Events

        /// <summary>
        /// Происходит, когда по каналу приходит новое сообщение.
        /// </summary>
        public event MessageReceivedHandler MessageReceived;

        /// <summary>
        /// The session is passed on as sender, so subscribers can reply to the same client. This
        /// runs on the session's thread.
        /// </summary>
        private void controlThread_MessageReceived(object sender, MessageReceivedEventArgs e)
        {
            if (MessageReceived != null)
                MessageReceived(sender, e);
        }

        #endregion

        #region CreatePipe

        private NamedPipeServerStream CreatePipe(int bufferSize, PipeSecurity pipeSecurity)
        {
            // Вне Windows (Mono) режим сообщений и ACL канала не поддерживаются: канал работает в байтовом режиме.
            if (!System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Windows))
                return new NamedPipeServerStream(pipeName, PipeDirection.InOut, maxInstanceCount, PipeTransmissionMode.Byte, PipeOptions.Asynchronous, bufferSize, bufferSize);
            // On Windows message mode delivers each write as one message, and the supplied ACL is
            // applied. maxInstanceCount is also the pipe's own instance limit.
            return new NamedPipeServerStream(pipeName, PipeDirection.InOut, maxInstanceCount, PipeTransmissionMode.Message, PipeOptions.Asynchronous, bufferSize, bufferSize, pipeSecurity);
        }

        #endregion
    }
}
