/*
 * Runs one unattended update pass through an update service client and reports a single
 * AutoUpdateError to the caller. Update awaits CheckAsync, which asks the service for the update
 * state and branches three ways: nothing to install, a self-update of the service followed by a
 * fresh check, or a download followed by installation. The paths shown end by calling OnFinished,
 * which stores the result under syncObject and sets a manual-reset event that Update then waits
 * on. The instance owns its UpdateServiceClient, which the constructor creates and Dispose
 * releases.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using NLog;
using Rallatro.UpdateService;
using Rallatro.UpdateService.Control;
using Rallatro.Utils;

namespace Rallatro.UpdateAgent
{
    /// <summary>
    /// Класс, реализующий автоматическое обновление
    /// в запущенном режиме.
    /// </summary>
    internal class AutoUpdater : IDisposable
    {
        /// <summary>
        /// Логгер.
        /// </summary>
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Событие, сигнализирующее об окончании процесса автоматического обновления.
        /// </summary>
        private ManualResetEvent eventFinished = new ManualResetEvent(false);
        /// <summary>
        /// Результат автоматического обновления.
        /// </summary>
        private AutoUpdateError autoUpdateResult = AutoUpdateError.Error;
        /// <summary>
        /// Объект для запирания операций с сооответствующими полями в многопоточном окружении.
        /// </summary>
        private object syncObject = new object();

        /// <summary>
        /// Клиент службы обновлений.
        /// </summary>
        private UpdateServiceClient updateClient;

        /// <summary>
        /// Источник обновлений.
        /// </summary>
        private readonly string _updateSource;

        /// <summary>
        /// Признак завершения процесса самообновления - используется для предотвращения бесконечного
        /// цикла, если состояние службы обновления, магическим образом, не примет ожидаемого состояния.
        /// </summary>
        private bool selfUpdateAlreadyDone = false;

        /// <summary>
        /// Создает объект автоматического обновления для заданного источника.
        /// </summary>
        /// <param name="source">Источник обновлений.</param>
        /// <exception cref="ArgumentNullException">Логгер не создан.</exception>
        public AutoUpdater(string source)
        {
            if (logger == null)
                throw new ArgumentNullException("logger");

            // The source may be null; it is passed to the service unchanged, and only the log line
            // in CheckAsync shows it as <Default>.
            _updateSource = source;
            // One client is created per instance and released only by the public Dispose, not by
            // the finalizer path.
            updateClient = new UpdateServiceClient();
        }

        /// <summary>
        /// Асинхронно запускает операцию обновления.
        /// </summary>
        /// <param name="cancellationToken">Токен, с помощью которого можно отменить обновления.</param>
        /// <returns>Код ошибки.</returns>
        public async Task<AutoUpdateError> Update(CancellationToken cancellationToken)
        {
            // When this await completes, the whole check, self-update, download and install chain
            // has already run. On the paths that call OnFinished, the event below is already set
            // and the wait returns at once. Exceptions that the chain's catch blocks do not handle
            // propagate out of Update from here.
            await CheckAsync(cancellationToken);

            // 1,800,000 ms is 30 minutes, and the wait only lasts that long if the chain returned
            // without calling OnFinished. The event is never reset, so once it is set it stays set
            // for the life of the instance.
            if (!eventFinished.WaitOne(1800000))
            {
                logger.Error("Время ожидания истекло.");
                return AutoUpdateError.Timeout;
            }
            else
                lock (syncObject)
                    return autoUpdateResult;
        }

        /// <summary>
        /// Вызывается при завершении обновлений без необходимости перезапуска,
        /// возвращая полученный результат вызывающему потоку.
        /// </summary>
        private void OnFinished(AutoUpdateError result)
        {
            // The result is written before the event is set, so a thread released from WaitOne in
            // Update reads the final value under the same lock. A later call overwrites the stored
            // value.
            lock (syncObject)
                autoUpdateResult = result;
            eventFinished.Set();
        }

        /// <summary>
        /// Проверяет наличие обновлений и выполняет необходимые шаги для их установки.
        /// </summary>
        /// <returns>Задача</returns>
        private async Task CheckAsync(CancellationToken cancellationToken)
        {
            logger.Info("Проверка обновлений в источнике " + (_updateSource ?? "<Default>") + "...");

            try
            {
                // result.Result selects the branch below. Version, Build, Date, ErrorCode and
                // ErrorMessage are read only in the branch that logs them.
                var result = await updateClient.CheckForUpdatesAsync(_updateSource, cancellationToken);

                switch (result.Result)
                {
                    case 0:     //Обновления отсутствуют
                        logger.Info("Обновления отсутствуют.");
                        OnFinished(AutoUpdateError.None);
                        break;
                    case 1:     //Необходимо обновить службу обновлений      
                        logger.Info("Необходимо установить новую версию Службы обновления ЛЭРС УЧЕТ ({0}).", result.Version);

                        // This prevents an endless loop. After one successful self-update,
                        // InstallSelfUpdateAsync calls CheckAsync again; if the service still
                        // reports code 1, the pass ends with Error instead of installing again.
                        if (selfUpdateAlreadyDone)
                        {
                            logger.Error("Самообновление уже было выполнено ранее.");
                            OnFinished(AutoUpdateError.Error);
                        }
                        else
                            await InstallSelfUpdateAsync(cancellationToken);
                        break;
                    case 2:     //Доступно обновление
                        logger.Info("Найдено обновление продукта {0} (сборка {1} от {2:d}).",
                            result.Version, result.Build, result.Date);
                        // On success DownloadAsync continues into InstallAsync, so this case ends
                        // in an OnFinished call made inside those methods rather than here.
                        await DownloadAsync(cancellationToken);
                        break;
                    // Any value other than 0, 1 or 2, including negative ones, is treated as a
                    // failure.
                    default:    //Ошибка
                        logger.Error("При проверке обновлений произошла ошибка ({0}): {1} ", result.ErrorCode, result.ErrorMessage);
                        OnFinished(AutoUpdateError.Error);
                        break;
                }
            }
            catch (UpdateServiceClientException e)
            {
                logger.Error("Не удалось проверить наличие обновлений. " + e.Message);

                // Access denied is reported separately so that the caller can tell a permissions
                // failure from other client failures. Each step below repeats the same mapping.
                if(e is UpdateServiceAccessDeniedException)
                    OnFinished(AutoUpdateError.AccessDenied);
                else
                    OnFinished(AutoUpdateError.Error);
            }
        }

        /// <summary>
        /// Асинхронно загружает обновление.
        /// </summary>
        /// <returns>Задача</returns>
        private async Task DownloadAsync(CancellationToken cancellationToken)
        {
            logger.Info("Загрузка обновления...");

            try
            {
                await updateClient.DownloadAsync(null, cancellationToken);

                logger.Info("Загрузка обновления успешно выполнена.");

                // Installation starts only after the download await succeeds. If the download
                // throws, the catch blocks report the error and installation is skipped.
                await InstallAsync(cancellationToken);
            }
            catch (UpdateServiceException e)
            {
                // Service-side failures carry a code and map to Error, while client failures in
                // the next block can map to AccessDenied.
                logger.Error("При загрузке обновления произошла ошибка ({0}): {1} ", e.Code, e.Message);
                OnFinished(AutoUpdateError.Error);
            }
            catch (UpdateServiceClientException e)
            {
                logger.Error("Не удалось загрузить обновление. " + e.Message);

                if (e is UpdateServiceAccessDeniedException)
                    OnFinished(AutoUpdateError.AccessDenied);
                else
                    OnFinished(AutoUpdateError.Error);
            }
        }

        /// <summary>
        /// Асинхронно устанавливает обновление.
        /// </summary>
        /// <returns>Задача</returns>
        private async Task InstallAsync(CancellationToken cancellationToken)
        {
            logger.Info("Установка обновления...");

            try
            {
                // Casting null to the callback delegate type fixes which InstallAsync overload the
                // call binds to, and no progress callback is supplied.
                await updateClient.InstallAsync((UpdateServiceClient.InstallUpdateProgressCallback)null, false, cancellationToken);

                logger.Info("Установка обновления успешно выполнена.");
                
                // Apart from code 0 in CheckAsync, this is the only place that reports None.
                OnFinished(AutoUpdateError.None);
            }
            catch (UpdateServiceException e)
            {
                logger.Error("При установке обновления произошла ошибка ({0}): {1} ", e.Code, e.Message);
                OnFinished(AutoUpdateError.Error); 
            }
            catch (UpdateServiceClientException e)
            {
                logger.Error("Не удалось установить обновление. " + e.Message);

                if (e is UpdateServiceAccessDeniedException)
                    OnFinished(AutoUpdateError.AccessDenied);
                else
                    OnFinished(AutoUpdateError.Error);
            }
        }

        /// <summary>
        /// Выполняет установку самообновления.
        /// </summary>
        /// <returns>Задача</returns>
        private async Task InstallSelfUpdateAsync(CancellationToken cancellationToken)
        {
            logger.Info("Установка самообновления...");
            try
            {
                // An unsuccessful self-update comes back as an exit code rather than an exception,
                // and only Success continues the pass.
                var result = await updateClient.InstallSelfUpdateAsync(cancellationToken);

                if (result == SelfUpdate.SelfUpdateExitCode.Success)
                {
                    logger.Error("Установка самообновления успешно завершена.");

                    // The flag is set before the re-check, so the nested CheckAsync sees it and
                    // cannot start a second self-update.
                    selfUpdateAlreadyDone = true;

                    // A default CancellationToken can never be cancelled, so the follow-up check
                    // and everything it chains to no longer react to cancellation of the caller's
                    // token.
                    await CheckAsync(new CancellationToken());
                }
                else
                {
                    logger.Error("При установке самообновления произошла ошибка ({0}): {1} ", result, result.GetDescription());
                    OnFinished(AutoUpdateError.Error);
                }
            }
            catch (UpdateServiceClientException e)
            {
                logger.Error("Не удалось установить самообновление. " + e.Message);

                if (e is UpdateServiceAccessDeniedException)
                    OnFinished(AutoUpdateError.AccessDenied);
                else
                    OnFinished(AutoUpdateError.Error);
            }
        }

        #region Реализация IDisposable

        /// <summary>
        /// Освобождает ресурсы.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // The client has already been released by this point, so the finalizer is suppressed.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Освободить ресурсы.
        /// </summary>
        /// <param name="disposing">Идентификатор выполнения метода из Dispose.</param>
        private void Dispose(bool disposing)
        {
            // Only the explicit Dispose path disposes updateClient. During finalization the client
            // is not touched, because it may already have been finalized itself.
            if (disposing)
            {
                // dispose managed state
                updateClient.Dispose();
            }
        }

        /// <summary>
        /// Деструктор для класса.
        /// </summary>
        ~AutoUpdater()
        {
            Dispose(false);
        }
        #endregion
    }
}
