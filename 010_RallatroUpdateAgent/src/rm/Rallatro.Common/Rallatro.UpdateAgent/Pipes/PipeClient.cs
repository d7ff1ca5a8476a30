using System;
using System.IO;
using System.IO.Pipes;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;

namespace Rallatro.Pipes
{
    /// <summary>
    /// Класс, представляющий клиент именованного канала.
    /// </summary>
    public class PipeClient : IDisposable
    {
        private readonly string pipeName;
        /// <summary>
        /// Created once in the constructor and owned by this instance. Dispose closes it and the
        /// field is never reassigned, so a disposed client cannot connect again.
        /// </summary>
        private readonly NamedPipeClientStream pipeStream;

        /// <summary>
        /// Возвращает значение, определяющее установлено ли соединение.
        /// </summary>
        public bool IsConnected
        {
            get { return pipeStream.IsConnected; }
        }

        /// <summary>
        /// Возвращает имя сервера.
        /// </summary>
        public string ServerName { get; private set; }

        /// <summary>
        /// Происходит, когда установленное ранее соединение было разорвано.
        /// </summary>
        public event EventHandler Disconnected;

        /// <summary>
        /// Создает новый экземпляр класса <see cref="PipeClient" />, используя указанное имя именованного канала и
        /// указанный уровень прав, с которым создается клиент.
        /// </summary>
        /// <param name="pipeName">Имя именованного канала.</param>
        /// <param name="impersonationLevel">Одно из значений перечисления, задающее уровень прав, с которым создается клиент.</param>
        /// <exception cref="ArgumentNullException">
        /// Параметр <paramref name="pipeName" /> равен значению null.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// Длина параметра <paramref name="pipeName" /> равна нулю.
        /// </exception>
        public PipeClient(string pipeName, TokenImpersonationLevel impersonationLevel) : this(".", pipeName, impersonationLevel)
        {
        }

        /// <summary>
        /// Создает новый экземпляр класса <see cref="PipeClient" />, используя указанный сервер,
        /// имя именованного канала и указанный уровень прав, с которым создается клиент.
        /// </summary>
        /// <param name="serverName">Имя сервера.</param>
        /// <param name="pipeName">Имя именованного канала.</param>
        /// <param name="impersonationLevel">Одно из значений перечисления, задающее уровень прав, с которым создается клиент.</param>
        /// <exception cref="ArgumentNullException">
        /// Параметр <paramref name="serverName" /> равен значению null ИЛИ
        /// параметр <paramref name="pipeName" /> равен значению null.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// Длина параметра <paramref name="pipeName" /> равна нулю.
        /// </exception>
        public PipeClient(string serverName, string pipeName, TokenImpersonationLevel impersonationLevel)
        {
            if (pipeName == null)
            {
                throw new ArgumentNullException("pipeName");
            }

            if (pipeName.Length == 0)
            {
                throw new ArgumentException("Имя канала не может быть пустым.", "pipeName");
            }

            this.pipeName = pipeName;
            // This is checked after pipeName, so a null or empty pipe name is reported first. The
            // shorter constructor passes ".", which names the local machine.
            ServerName = serverName ?? throw new ArgumentNullException("serverName");

            pipeStream = new NamedPipeClientStream(serverName,
                this.pipeName,
                PipeDirection.InOut,
                PipeOptions.Asynchronous,
                impersonationLevel);
        }

        /// <summary>
        /// Освобождает все ресурсы, занятые экземпляром класса <see cref="PipeClient" />.
        /// </summary>
        public void Dispose()
        {
            // Once the stream is closed, a later ReadMessageAsync ends through the
            // ObjectDisposedException path: it raises Disconnected and returns null.
            pipeStream.Close();
        }

        /// <summary>
        /// Асинхронно устанавливает соединение с сервером.
        /// </summary>
        /// <param name="timeout">Тайм-аут операции.</param>
        /// <param name="cancellationToken">Токен прерывания операции.</param>
        /// <returns>Асинхронная операция.</returns>
        /// <exception cref="InvalidOperationException">Соединение уже установлено.</exception>
        /// <exception cref="OperationCanceledException">Операция прервана.</exception>
        /// <exception cref="TimeoutException">Истекло отведенное время ожидания завершения операции.</exception>
        public async Task ConnectAsync(TimeSpan timeout, CancellationToken cancellationToken)
        {
            if (IsConnected)
            {
                throw new InvalidOperationException("Соединение уже установлено");
            }
            // The timeout becomes whole milliseconds: 2.5 s gives 2500. A TimeSpan of -1 ms gives
            // -1, which waits without limit.
            await pipeStream.ConnectAsync((int) timeout.TotalMilliseconds, cancellationToken);
            // Read mode can be changed only on a connected pipe, so this must follow the connect.
            SetPipeStreamModeMessage();
        }

        /// <summary>
        /// Асинхронно отправляет сообщение на сервер.
        /// </summary>
        /// <param name="message">Сообщение.</param>
        /// <returns>Асинхронная операция.</returns>
        /// <exception cref="ArgumentNullException">Параметр <paramref name="message" /> равен значению null.</exception>
        /// <exception cref="ObjectDisposedException">Объект закрыт.</exception>
        /// <exception cref="InvalidOperationException">Размер сообщения превышает размер буфера на стороне клиента.</exception>
        public Task SendAsync(byte[] message)
        {
            if (message == null)
            {
                throw new ArgumentNullException("message");
            }

            // The size is checked before anything is written, so a rejected message leaves the
            // pipe untouched.
            if (message.Length > pipeStream.OutBufferSize)
            {
                throw new InvalidOperationException(
                    String.Format("Размер отправляемого сообщения ({0}б.) превышает размер буфера ({1}б.)",
                                  message.Length, pipeStream.OutBufferSize));
            }

            // The whole array goes in a single write, which a message-mode pipe delivers as one
            // message.
            return pipeStream.WriteAsync(message, 0, message.Length);
        }

        /// <summary>
        /// Асинхронно читает сообщения с сервера.
        /// </summary>
        /// <param name="cancellationToken">Токен прерывания операции.</param>
        /// <returns>Асинхронная операция, возвращающая данные с сервера.</returns>
        /// <exception cref="OperationCanceledException">Операция прервана.</exception>
        public async Task<byte[]> ReadMessageAsync(CancellationToken cancellationToken)
        {
            using (var messageStream = new MemoryStream())
            {
                // Each read takes at most 1 MiB (1,048,576 bytes). In message mode a longer
                // message arrives over several reads and is joined in messageStream.
                var buffer = new byte[1024 * 1024];
                do
                {
                    int bytesRead;
                    // A closed or broken pipe shows up as ObjectDisposedException, or as
                    // IOException once IsConnected is false. Both end the read with Disconnected
                    // and a null result. Other exceptions, including cancellation, propagate to
                    // the caller.
                    try
                    {
                        bytesRead = await pipeStream.ReadAsync(buffer, 0, buffer.Length, cancellationToken);
                    }
                    catch (Exception ex)
                        when (ex is ObjectDisposedException || (ex is IOException && !pipeStream.IsConnected))
                    {
                        OnDisconnected();
                        return null;
                    }

                    // Zero bytes means the server closed its end. Any partial data already
                    // gathered is dropped.
                    if (bytesRead == 0)
                    {
                        OnDisconnected();
                        return null;
                    }
                    messageStream.Write(buffer, 0, bytesRead);
                } while (pipeStream.ReadMode == PipeTransmissionMode.Message && !pipeStream.IsMessageComplete); // в байтовом режиме сообщение приходит одним чтением

                return messageStream.ToArray();
            }
        }

        private void SetPipeStreamModeMessage()
        {
            // Вне Windows (Mono) режим сообщений не поддерживается: служба открывает канал в байтовом режиме.
            if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Windows))
                pipeStream.ReadMode = PipeTransmissionMode.Message;
        }

        /// <summary>
        /// Handlers run synchronously on the reading continuation, before ReadMessageAsync returns
        /// null.
        /// </summary>
        private void OnDisconnected()
        {
            Disconnected?.Invoke(this, EventArgs.Empty);
        }
    }
}
