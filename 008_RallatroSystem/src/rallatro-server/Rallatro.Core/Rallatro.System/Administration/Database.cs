/*
 * Starts a server-side database backup over REST and waits for its outcome, which arrives as a
 * SignalR hub message and not in the REST response. Every CreateBackupAsync overload ends in the
 * three-argument version, which defaults to a null directory, no verification and no cancellation.
 * That version opens a hub connection first and sends its connection id with the request. It then
 * waits for a Completed message, a closed connection or cancellation, and disposes the hub on
 * every path.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Rallatro.Http.Api;
using Rallatro.Models;
using Microsoft.AspNetCore.SignalR.Client;

namespace Rallatro.Administration
{
    public sealed class Database : ServerObject
    {
        internal Database(RallatroServer server) :
            base(server)
        {
        }

        public Task<string> CreateBackupAsync(CancellationToken cancellationToken)
        {
            return CreateBackupAsync(null, cancellationToken);
        }

        public Task<string> CreateBackupAsync()
        {
            return CreateBackupAsync(null, CancellationToken.None);
        }

        public Task<string> CreateBackupAsync(string directory)
        {
            return CreateBackupAsync(directory, CancellationToken.None);
        }

        public Task<string> CreateBackupAsync(string directory, CancellationToken cancellationToken)
        {
            return CreateBackupAsync(directory, false, cancellationToken);
        }

        public async Task<string> CreateBackupAsync(string directory, bool verifyAfterBackup, CancellationToken cancellationToken)
        {
            var client = new BackupDatabaseClient(Server.RestClient);

            // настройка получения результата как SingalR-события
            var tcs = new TaskCompletionSource<string>();
            // The Completed handler is registered and the hub started before the request is sent,
            // so a result sent right after the request already has a handler.
            var hub = await SubscribeCreateBackupResult(result => tcs.TrySetResult(result));

            try
            {
                hub.Closed += ex =>
                {
                    // The TrySet calls make this a no-op if a result or cancellation has already
                    // completed the task. A null exception still fails the task with a generic
                    // error.
                    tcs.TrySetException(ex ?? new InvalidOperationException("Соединение с сервером закрыто."));
                    return Task.CompletedTask;
                };

                // старт операции создания резервной копии
                var rsp = await client.RunBackupCreateAsync(new BackupDatabaseRequestParameters()
                {
                    BackupDirectory = directory,
                    VerifyAfterBackup = verifyAfterBackup,
                    ProgressConnectionId = hub.ConnectionId
                }, cancellationToken);

                // ждем завершения операции
                string hubResult;
                // Cancelling the token while waiting makes the await throw. Disposing the
                // registration afterwards detaches the callback.
                using (cancellationToken.Register(() => tcs.TrySetCanceled(cancellationToken)))
                    hubResult = await tcs.Task;

                // обработка результата операции
                if (!string.IsNullOrWhiteSpace(hubResult))
                    throw new RallatroServerException(
                        $"Ошибка при создании резервной копии БД.{Environment.NewLine}{hubResult}", 100,
                        new Dictionary<string, object>()
                    );

                // Reached only when the hub sent an empty or whitespace result; any other text is
                // thrown above as the error message.
                return rsp.FileName;
            }
            finally
            {
                await hub.DisposeAsync();
            }
        }

        /// <summary>
        /// Handlers are attached before StartAsync. The caller owns the started connection and must
        /// dispose it.
        /// </summary>
        private async Task<Microsoft.AspNetCore.SignalR.Client.HubConnection> SubscribeCreateBackupResult(Action<string> act)
        {
            var hub = Server.RestClient.GetHub("api/v0.1/Admin/BackupDatabaseHub");
            hub.On("Completed", act);
            await hub.StartAsync();

            return hub;
        }

    }
}
