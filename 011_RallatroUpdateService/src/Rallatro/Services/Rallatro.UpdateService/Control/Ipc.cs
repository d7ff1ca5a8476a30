/*
 * Connects the pipe server to the service's command handling. Each incoming message is parsed into
 * a header and a PropertyBag and passed to CommandReceived. A non-null response is serialised and
 * written back to the same session under the request's operation code. BroadcastCommand sends one
 * message to every connected client. Listening starts in the constructor.
 */
using System;
using System.Threading.Tasks;
using NLog;
using Rallatro.UpdateService.Commands;
using Rallatro.UpdateService.Control;
using Rallatro.Common;
using System.IO.Pipes;
using Rallatro.Utils;

namespace Rallatro.UpdateService.Control
{
    /// <summary>
    /// Прием команд от клиентов службы обновления по именованному каналу и отправка ответов.
    /// </summary>
    class Ipc
    {
        public delegate Task<IResponse> CommandReceivedHandler(ISession session, IpcCommand command, PropertyBag param);

        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        private readonly PipeServer pipeServer;

        /// <summary>
        /// This is a plain delegate field; if several handlers are combined, Invoke returns only
        /// the last handler's task.
        /// </summary>
        public CommandReceivedHandler CommandReceived;

        /// <summary>
		/// Создает сервер и сразу начинает слушать запросы от клиентов.
		/// </summary>
		public Ipc(PipeSecurity pipeSecurity)
        {
            // Fixed pipe name, with at most ten clients served at once.
            pipeServer = new PipeServer("RALLATRO.UpdateService", 10, pipeSecurity);
            pipeServer.MessageReceived += pipeServer_MessageReceived;
            pipeServer.Run();
        }

        public void Stop()
        {
            pipeServer.Stop();
        }

        /// <summary>
        /// Обработчик приема сообщения.
        /// </summary>
        private void pipeServer_MessageReceived(object sender, MessageReceivedEventArgs e)
        {
            // The sender is the PipeSession that read the message, so the reply goes to that
            // client. This runs on the session's read thread.
            var session = (ISession)sender;
            ProcessMessage(session, e.MessageData);
        }

        /// <summary>
        /// Запускает асинхронную обработку сообщения и не блокирует вызывающий поток.
        /// </summary>
        private async void ProcessMessage(ISession session, byte[] messageData)
        {
            // As an async void method, its exceptions reach no caller, so all of them are caught
            // here. The session's read loop resumes once this method reaches an await that does
            // not complete at once.
            try
            {
                MessageHeader header;
                PropertyBag param;
                // A malformed frame is logged and dropped without a reply.
                if (!UpdateServiceProtocol.ParseMessage(messageData, out header, out param))
                {
                    logger.Error("Полученный пакет имеет неверный формат.");
                    return;
                }

                logger.Debug("<< Получена команда с кодом {0}. Размер {1} байт.", header.Operation, messageData.Length);

                var result = await OnCommandReceived(session, header.Operation, param);
                // A null result, which also occurs when no handler is attached, means no reply is
                // sent.
                if (result == null)
                    return;
                    
                try
                {
                    // The reply reuses the request's operation code.
                    SendCommand(session, header.Operation, PropertyBagSerializer.Serialize(result));
                }
                catch (Exception ex)
                {
                    logger.Error("Ошибка при отправке ответа на команду {0}. {1}", header.Operation, ExceptionUtils.JoinMessages(ex));
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "Непредвиденная ошибка при обработке запроса.");
            }
        }

        private async Task<IResponse> OnCommandReceived(ISession session, uint operation, PropertyBag param)
        {
            if (CommandReceived != null)
                return await CommandReceived.Invoke(session, (IpcCommand) operation, param);
            return null;
        }

        private static void SendCommand(ISession session, uint operation, PropertyBag param)
        {
            var buffer = UpdateServiceProtocol.CreateMessage(operation, param);
            session.SendMessage(buffer);
            logger.Debug(">> Отправлена команда с кодом {0}. Размер {1} байт.", operation, buffer.Length);
        }

        /// <summary>
        /// Отправляет сообщение всем подключенным клиентам.
        /// </summary>
        internal void BroadcastCommand(IpcCommand operation, IResponse param)
        {
            var p = PropertyBagSerializer.Serialize(param);
            var buffer = UpdateServiceProtocol.CreateMessage((uint)operation, p);
            pipeServer.BroadcastMessage(buffer);
            logger.Debug(">>> Отправлена широковещательная команда с кодом {0}. Размер {1} байт.", operation, buffer.Length);
        }
    }
}
