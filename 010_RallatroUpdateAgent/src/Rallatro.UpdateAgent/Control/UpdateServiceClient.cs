using System;
using System.IO;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using Rallatro.Common;
using Rallatro.Pipes;
using Rallatro.Utils;
using Rallatro.SelfUpdate;
using Rallatro.UpdateService.Commands;
using Rallatro.UpdateService.Commands.Responses;

namespace Rallatro.UpdateService.Control
{
    /// <summary>
    /// Клиент службы обновления: отправляет команды по именованному каналу службы (<see cref="UpdateServiceProtocol"/>)
    /// и ждет ответа с тем же кодом команды; рассылаемый службой ход загрузки и установки передает в обработчики.
    /// </summary>
    public class UpdateServiceClient : IDisposable
    {
        /// <summary>
        /// Ход загрузки обновления.
        /// </summary>
        public delegate void DownloadProgressCallback(string fileName, long downloadedBytes, long totalBytes, int speed);

        /// <summary>
        /// Ход установки обновления.
        /// </summary>
        public delegate void InstallUpdateProgressCallback(string currentAction, int progress);

        /// <summary>
        /// Время ожидания подключения к службе.
        /// </summary>
        private static readonly TimeSpan ConnectTimeout = TimeSpan.FromSeconds(5);

        private PipeClient pipeClient;

        /// <summary>
        /// Принятые, но еще не разобранные байты (в байтовом режиме канала сообщения могут прийти слитно).
        /// </summary>
        private byte[] received = new byte[0];

        /// <summary>
        /// Проверяет наличие обновлений в указанном источнике (null — в источниках из настроек службы).
        /// </summary>
        public Task<CheckUpdatesResponse> CheckForUpdatesAsync(string updateSource, CancellationToken cancellationToken)
        {
            return ExecuteAsync<CheckUpdatesResponse>(IpcCommand.CheckForUpdates,
                new CheckUpdatesRequest { UpdateSource = updateSource }, null, cancellationToken);
        }

        /// <summary>
        /// Устанавливает самообновление службы. Служба отвечает, когда установщик самообновления запущен.
        /// </summary>
        /// <exception cref="UpdateServiceException">Служба не смогла запустить установщик.</exception>
        public async Task<SelfUpdateExitCode> InstallSelfUpdateAsync(CancellationToken cancellationToken)
        {
            ThrowIfError(await ExecuteAsync<Response>(IpcCommand.InstallSelfUpdate, new InstallSelfUpdateRequest(), null, cancellationToken));
            return SelfUpdateExitCode.Success;
        }

        /// <summary>
        /// Загружает найденное обновление.
        /// </summary>
        /// <exception cref="UpdateServiceException">Загрузка завершилась ошибкой или отменена.</exception>
        public async Task DownloadAsync(DownloadProgressCallback progress, CancellationToken cancellationToken)
        {
            ThrowIfError(await ExecuteAsync<Response>(IpcCommand.DownloadProductUpdate, null, (command, bag) =>
            {
                if (command == IpcCommand.DownloadProgress && progress != null)
                {
                    var p = PropertyBagSerializer.Deserialize<DownloadProgressResponse>(bag);
                    progress(p.FileName ?? string.Empty, p.DownloadedBytes, p.TotalBytes, p.Speed);
                }
            }, cancellationToken));
        }

        /// <summary>
        /// Отменяет загрузку обновления. Служба на эту команду не отвечает: загрузка завершается ответом с кодом UserCancelled.
        /// </summary>
        public async Task CancelDownloadAsync(CancellationToken cancellationToken)
        {
            await ConnectAsync(cancellationToken);
            await SendAsync(IpcCommand.CancelDownloadProductUpdate, null);
        }

        /// <summary>
        /// Устанавливает загруженное обновление.
        /// </summary>
        /// <exception cref="UpdateServiceException">Установка завершилась ошибкой (в том числе RebootRequired).</exception>
        public async Task InstallAsync(InstallUpdateProgressCallback progress, bool backupDataBase, CancellationToken cancellationToken)
        {
            ThrowIfError(await ExecuteAsync<Response>(IpcCommand.InstallProductUpdate,
                new InstallUpdateRequest { BackupDataBase = backupDataBase }, (command, bag) =>
            {
                if (command == IpcCommand.InstallProgress && progress != null)
                {
                    var p = PropertyBagSerializer.Deserialize<InstallProgressResponse>(bag);
                    progress(p.Action.GetDescription(), p.Progress);
                }
            }, cancellationToken));
        }

        /// <summary>
        /// Ищет резервную копию системы.
        /// </summary>
        /// <returns>Версия, сборка и дата системы в резервной копии или null, если копии нет.</returns>
        public async Task<string> FindBackupAsync(CancellationToken cancellationToken)
        {
            var response = await ExecuteAsync<BackupInfoResponse>(IpcCommand.FindBackup, null, null, cancellationToken);
            if (response.ErrorCode == UpdateEngineErrorCode.BackupNotFound)
                return null;
            ThrowIfError(response);
            return response.BackupInfo;
        }

        /// <summary>
        /// Восстанавливает систему из последней резервной копии.
        /// </summary>
        public async Task RestoreBackupAsync(CancellationToken cancellationToken)
        {
            ThrowIfError(await ExecuteAsync<Response>(IpcCommand.RestoreBackup, null, null, cancellationToken));
        }

        /// <summary>
        /// Отправляет команду и ждет ответа с тем же кодом; остальные сообщения службы передает в <paramref name="broadcast"/>.
        /// </summary>
        private async Task<T> ExecuteAsync<T>(IpcCommand command, object request,
            Action<IpcCommand, PropertyBag> broadcast, CancellationToken cancellationToken) where T : new()
        {
            await ConnectAsync(cancellationToken);
            await SendAsync(command, request);
            while (true)
            {
                var message = await ReceiveAsync(cancellationToken);
                if (message.Item1 == command)
                    return PropertyBagSerializer.Deserialize<T>(message.Item2);
                broadcast?.Invoke(message.Item1, message.Item2);
            }
        }

        private async Task ConnectAsync(CancellationToken cancellationToken)
        {
            if (pipeClient != null && pipeClient.IsConnected)
                return;

            pipeClient?.Dispose();
            received = new byte[0];
            pipeClient = new PipeClient(UpdateServiceProtocol.PipeName, TokenImpersonationLevel.Impersonation);
            try
            {
                await pipeClient.ConnectAsync(ConnectTimeout, cancellationToken);
            }
            catch (UnauthorizedAccessException ex)
            {
                throw new UpdateServiceAccessDeniedException("Нет доступа к службе обновления OBTEMEX УЧЕТ. Для обновления необходимы права администратора.", ex);
            }
            catch (Exception ex) when (ex is TimeoutException || ex is IOException)
            {
                throw new UpdateServiceClientException("Служба обновления OBTEMEX УЧЕТ недоступна. Убедитесь, что служба установлена и запущена.", ex);
            }
        }

        private async Task SendAsync(IpcCommand command, object request)
        {
            var message = UpdateServiceProtocol.CreateMessage((uint)command, PropertyBagSerializer.Serialize(request));
            try
            {
                await pipeClient.SendAsync(message);
            }
            catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException)
            {
                throw new UpdateServiceClientException("Не удалось отправить команду службе обновления OBTEMEX УЧЕТ. " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Возвращает следующее сообщение службы: код команды и набор значений.
        /// </summary>
        private async Task<Tuple<IpcCommand, PropertyBag>> ReceiveAsync(CancellationToken cancellationToken)
        {
            while (true)
            {
                if (received.Length >= UpdateServiceProtocol.HeaderSize)
                {
                    var length = UpdateServiceProtocol.HeaderSize + BitConverter.ToInt32(received, 9);
                    if (length < UpdateServiceProtocol.HeaderSize)
                        length = received.Length;
                    if (received.Length >= length)
                    {
                        var message = new byte[length];
                        Array.Copy(received, message, length);
                        var rest = new byte[received.Length - length];
                        Array.Copy(received, length, rest, 0, rest.Length);
                        received = rest;

                        if (!UpdateServiceProtocol.ParseMessage(message, out var header, out var bag))
                            throw new UpdateServiceClientException("Служба обновления OBTEMEX УЧЕТ прислала сообщение неверного формата.");
                        return Tuple.Create((IpcCommand)header.Operation, bag);
                    }
                }

                byte[] data;
                try
                {
                    data = await pipeClient.ReadMessageAsync(cancellationToken);
                }
                catch (IOException ex)
                {
                    throw new UpdateServiceClientException("Соединение со службой обновления OBTEMEX УЧЕТ разорвано. " + ex.Message, ex);
                }
                if (data == null)
                    throw new UpdateServiceClientException("Соединение со службой обновления OBTEMEX УЧЕТ разорвано.");
                var buffer = new byte[received.Length + data.Length];
                Array.Copy(received, buffer, received.Length);
                Array.Copy(data, 0, buffer, received.Length, data.Length);
                received = buffer;
            }
        }

        private static void ThrowIfError(IResponse response)
        {
            if (response.ErrorCode != UpdateEngineErrorCode.Success)
                throw new UpdateServiceException(response.ErrorCode, response.ErrorMessage);
        }

        /// <summary>
        /// Закрывает соединение со службой.
        /// </summary>
        public void Dispose()
        {
            pipeClient?.Dispose();
        }
    }
}
