/*
 * Drives the update service through a state machine that checks sources for updates, installs a
 * self-update of the updater, downloads a product update and installs it. Each public operation
 * checks and changes the shared state field under syncObject, does its slow work outside the lock,
 * and sets the next state in its catch or finally blocks. updateContext carries what one check
 * found (installed product, check result and distribution folder, later the download folder and
 * active downloader) from CheckForUpdates to DownloadUpdate and then to InstallProductUpdate, so
 * these must be called in that order. RebootManager records a pending reboot that blocks further
 * work, and SelfUpdater reports its installer's exit through an event that returns the engine to
 * Ready.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.IO;
using Rallatro.SelfUpdate;
using Rallatro.Activation;
using Rallatro.Administration;
using Rallatro.Utils;
using Rallatro.UpdateService.Core;
using Rallatro.UpdateService.Core.Sources;
using NLog;

namespace Rallatro.UpdateService
{
    /// <summary>
    /// Holds one engine's state and context. Every read or write of state and updateContext, and of
    /// the context's Downloader, goes through syncObject, so CancelDownload can run while
    /// DownloadUpdate is awaiting.
    /// </summary>
    class UpdateEngine
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Путь к папке распространения.
        /// </summary>
        internal static string DistributionDirectoryPath 
        { 
            get
            {
                // Recomputed on each read from the application data path. CheckForUpdates uses it
                // for the distribution folder when a server is installed and distribution is
                // enabled.
                return Path.Combine(Settings.GetApplicationDataPath(), "Distribution");
            }
        }

        /// <summary>
        /// Shared settings object. CheckForUpdates may overwrite UsePreReleases and SourceMode on
        /// it, and those changes remain for later calls on this engine.
        /// </summary>
        private readonly Settings settings;
        /// <summary>
        /// Current stage of the workflow. Most public methods accept only certain values and reject
        /// the rest with InvalidOperation.
        /// </summary>
        private UpdateEngineState state;
        /// <summary>
        /// Context built by a check that found something, which DownloadUpdate and
        /// InstallProductUpdate read. Several failure paths, a check with no updates and a finished
        /// install set it back to null.
        /// </summary>
        private UpdateContext updateContext;
        private SelfUpdater selfUpdate;
        /// <summary>
        /// Queried in the constructor for a pending reboot, and used by InstallProductUpdate to
        /// record one and to schedule a reboot.
        /// </summary>
        private readonly RebootManager rm = new RebootManager();
        private object syncObject = new object();

        public UpdateEngine(Settings settings)
        {
            if (settings == null) throw new ArgumentNullException("settings");

            this.settings = settings;

            string publicKey;
            // The public key passed to SelfUpdater is read whole, as UTF-8 text, from a resource
            // embedded in this assembly.
            using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Rallatro.UpdateService.Resources.SelfUpdatePublicKey.xml"))
            using (var reader = new StreamReader(stream, Encoding.UTF8))
            {
                publicKey = reader.ReadToEnd();
            }
            selfUpdate = new SelfUpdater(publicKey);
            // The handler returns the engine to Ready when the self-update installer exits. No
            // other code leaves the SelfUpdating state.
            selfUpdate.InstallerTerminated += selfUpdate_InstallerTerminated;

            // A reboot still pending from an earlier install puts the engine in RebootPending. No
            // method leads out of that state, so this engine refuses checks, downloads and
            // installs.
            if (rm.GetIsRebootRequired())
            {
                lock (syncObject)
                {
                    state = UpdateEngineState.RebootPending;
                }
                logger.Warn("Требуется перезагрузить компьютер, чтобы завершить установку последнего обновления.");
            }
        }

        public void Stop()
        {
            lock (syncObject)
            {
                // Stopped passes none of the operations' state checks, so later calls return
                // InvalidOperation. The self-updater is disposed only after the state has changed.
                state = UpdateEngineState.Stopped;
            }
            selfUpdate.Dispose();
        }

        /// <summary>
        /// Finds an available update, trying pre-release sources first when enabled, and stores the
        /// outcome in updateContext. It is allowed from Ready, UpdatesFound or DownloadComplete, so
        /// a new check can replace an update that was found or even downloaded. Any found result
        /// moves the engine to UpdatesFound with a new context, so an earlier download must be
        /// repeated.
        /// </summary>
        public async Task<CheckForUpdatesResult> CheckForUpdates(string manualUpdateSource)
        {
            logger.Info("*********************************************************************************************");
            logger.Info("**                                   Проверка обновлений                                   **");
            logger.Info("*********************************************************************************************");

            lock (syncObject)
            {
                // RebootPending is tested first so that it is reported with the RebootRequired
                // code rather than as InvalidOperation.
                if (state == UpdateEngineState.RebootPending)
                {
                    logger.Warn("Невозможно выполнить проверку обновлений, т.к. требуется перезагрузка компьютера.");
                    return new CheckForUpdatesResult(UpdateEngineErrorCode.RebootRequired,
                        "Требуется перезагрузка компьютера.");
                }
                if (state == UpdateEngineState.CheckingUpdates)
                {
                    logger.Error("Проверка обновлений уже выполняется.");
                    return new CheckForUpdatesResult(UpdateEngineErrorCode.InvalidOperation,
                        "Проверка обновлений уже выполняется.");
                }
                if (state != UpdateEngineState.Ready && 
                    state != UpdateEngineState.UpdatesFound && 
                    state != UpdateEngineState.DownloadComplete)
                {
                    // For example, while Downloading, the message names that state's description
                    // in lower case.
                    string message = String.Format("Проверка невозможна, т.к. сейчас выполняется {0}.", state.GetDescription().ToLower());
                    logger.Error(message);
                    return new CheckForUpdatesResult(UpdateEngineErrorCode.InvalidOperation, message);
                }

                // Set before the lock is released, so a second concurrent call sees
                // CheckingUpdates and is turned away. Every exit below sets the state again.
                state = UpdateEngineState.CheckingUpdates;
            }

            if (manualUpdateSource != null)
            {
                logger.Info(String.Format("Источник обновлений задан вручную: {0}.", manualUpdateSource));
            }

            try
            {
                var product = this.GetInstalledProductInfo();

                logger.Info("Версия установленного продукта: " + product.Version.ToString());
                logger.Info("Директория установки продукта: " + product.RootDirectory);
                logger.Info("Установленные компоненты: " + ArrayUtils.JoinToString(product.InstalledComponents, ", "));
                logger.Info("Версия агента обновления: " + (product.UpdateAgentVersion?.ToString() ?? "<не удалось определить>"));

                // Если сервер активирован персональной лицензией, обновления берутся с серверов ЛЭРС УЧЁТ.
                if (product.IsServerInstalled)
                {
                    // Only the first database's license decides this. A Personal license switches
                    // the shared settings to pre-releases and the RallatroServers source mode.
                    var firstDataBase = product.DataBases.FirstOrDefault();
                    if (firstDataBase?.LicenseInfo?.LicenseType == RallatroLicenseType.Personal)
                    {
                        logger.Info("Установлен сервер, активированный персональной лицензией. В качестве источника обновлений будут использоваться серверы ЛЭРС УЧЁТ.");
                        this.settings.UsePreReleases = true;
                        this.settings.SourceMode = UpdateSourceMode.RallatroServers;
                    }
                }

                //Создаем список источников обновлений.
                List<UpdateSource> updateSources;
                // The builder's sources are split by IsPreRelease. The pre-release list may be
                // empty, but an empty regular list ends the check with an error.
                List<UpdateSource> updateSourcesPreRelease;
                (updateSources, updateSourcesPreRelease) = await this.GetUpdateSourcesAsync(manualUpdateSource);

                //создаем директорию дистрибутива, если есть сервер и включен DistributionEnabled
                DistributionDirectory distribution = null;
                // The distribution folder is created only for a server install with
                // DistributionEnabled. Otherwise null is passed to the checker and stored in the
                // context.
                if (settings.DistributionEnabled && product.IsServerInstalled)
                {
                    try
                    {
                        distribution = new DistributionDirectory(UpdateEngine.DistributionDirectoryPath);
                    }
                    catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                    {
                        // IO and access errors become UpdateException, so the caller gets
                        // ErrorOccurred with the message instead of UnhandledException with a
                        // stack trace.
                        throw new UpdateException("Не удалось создать папку распространения. " + ex.Message);
                    }
                }

                var checker = new UpdateChecker(product, distribution)
                {
                    IsPluginsUpdateEnabled = this.settings.PluginsUpdateEnabled
                };

                CheckResult checkResult = null;
                // Pre-release sources are tried only when UsePreReleases is set, and checkResult
                // stays null otherwise. A null or NoUpdatesFound result falls through to the
                // regular sources, so a regular update is still found when no pre-release exists.
                if (this.settings.UsePreReleases)
                {
                    checkResult = await checker.Check(updateSourcesPreRelease);
                }

                if (checkResult == null || checkResult.Code == CheckResultCode.NoUpdatesFound)
                {
                    checkResult = await checker.Check(updateSources);
                }

                if (checkResult.Code == CheckResultCode.SelfUpdateRequired)
                {
                    CheckResultSelfUpdateRequired cr = (CheckResultSelfUpdateRequired)checkResult;
                    logger.Info(string.Format("Требуется самообновление до версии {0}.", cr.UpdaterVersion));
                }
                else if (checkResult.Code == CheckResultCode.ProductUpdateAvailable)
                {
                    CheckResultProductUpdateAvailable cr = (CheckResultProductUpdateAvailable)checkResult;
                    // TotalSize is divided twice by 1024 to give megabytes. For example, 3670016 /
                    // 1024 / 1024 = 3.5, which is logged as 3.50.
                    float totalSizeMb = cr.UpdateInformation.DownloadList.TotalSize / 1024f / 1024f;
                    logger.Info(string.Format("Доступно обновление продукта: версия {0}. Размер: {1:n2} Мб.", 
                        cr.UpdateInformation.Version, totalSizeMb));
                }
                else
                {
                    logger.Info("Обновления отсутствуют.");
                }

                // Any result other than NoUpdatesFound is stored with a fresh context for the next
                // step. NoUpdatesFound clears any earlier context.
                if (checkResult.Code != CheckResultCode.NoUpdatesFound)
                {
                    lock (syncObject)
                    {
                        updateContext = new UpdateContext(product)
                        {
                            CheckResult = checkResult,
                            DistributionDirectory = distribution
                        };
                        state = UpdateEngineState.UpdatesFound;
                    }
                }
                else
                {
                    lock (syncObject)
                    {
                        updateContext = null;
                        state = UpdateEngineState.Ready;
                    }
                }

                // The result carries both the check outcome and the installed version.
                return new CheckForUpdatesResult(checkResult, product.Version);
            }
            catch (UpdateException ex)
            {
                logger.Error("Проверка обновлений завершилась неудачей. " + ex.Message);

                lock (syncObject)
                {
                    state = UpdateEngineState.Ready;
                }

                return new CheckForUpdatesResult(UpdateEngineErrorCode.ErrorOccurred, ex.Message);
            }
            catch (NoUpdateSourcesException ex)
            {
                logger.Error(ex.Message);

                lock (syncObject)
                {
                    state = UpdateEngineState.Ready;
                }

                return new CheckForUpdatesResult(UpdateEngineErrorCode.NoUpdateSources, ex.Message);
            }
            catch (SystemRequirementsNotMetException ex)
            {
                logger.Error("Конфигурация компьютера не удовлетворяет системным требованиям. " + ex.Message);

                lock (syncObject)
                {
                    state = UpdateEngineState.Ready;
                }

                // The exception's DownloadLink is passed through to the result along with its
                // message.
                return new CheckForUpdatesResult(UpdateEngineErrorCode.SystemRequirementsNotMet, ex.Message, ex.DownloadLink);
            }
            catch (Exception ex)
            {
                // Any other failure lands here, including the plain Exception thrown for an empty
                // source list. The full ex.ToString() goes into both the log and the result, and
                // the context is dropped.
                logger.Error("Непредвиденная ошибка при проверке обновлений.\r\n" + ex.ToString());

                lock (syncObject)
                {
                    updateContext = null;
                    state = UpdateEngineState.Ready;
                }

                return new CheckForUpdatesResult(UpdateEngineErrorCode.UnhandledException, ex.ToString());
            }
        }

        /// <summary>
        /// Builds all sources through UpdateSourceBuilder, which is disposed after use. Where keeps
        /// the builder's order, so both lists keep the order the builder produced.
        /// </summary>
        private async Task<(List<UpdateSource> Sources, List<UpdateSource> SourcesPreRelease)> GetUpdateSourcesAsync(string manualUpdateSource)
        {
            using (var sourceBuilder = new UpdateSourceBuilder(this.settings))
            {
                var st = await sourceBuilder.CreateAsync(manualUpdateSource);

                var sources = st.Where(x => !x.IsPreRelease()).ToList();
                var sourcesPreRelease = st.Where(x => x.IsPreRelease()).ToList();

                // This is a plain Exception, so CheckForUpdates reports it as UnhandledException
                // rather than NoUpdateSources.
                if (sources.Count == 0) throw new Exception("Список источников обновлений пуст.");
                return (sources, sourcesPreRelease);
            }
        }

        /// <summary>
        /// Collects installed product info. Only when a server is installed does it also read its
        /// databases and log each one's license and subscription state.
        /// </summary>
        private InstalledProduct GetInstalledProductInfo()
        {
            var product = InstalledProduct.GatherInformation();

            if (product.IsServerInstalled)
            {
                try
                {
                    product.GatherDataBaseInformation();
                }
                catch (Exception ex) when (ex is UpdateException || ex is InvalidManifestException || ex is FileNotFoundException || ex is IOException || ex is UnauthorizedAccessException)
                {
                    // Known update, manifest, missing-file, IO and access failures are rewrapped
                    // as UpdateException with a fixed prefix, so CheckForUpdates reports
                    // ErrorOccurred. Any other exception propagates and is reported as unhandled.
                    throw new UpdateException(
                        "Ошибка при получении информации о базе данных ЛЭРС УЧЕТ." + Environment.NewLine + ex.Message);
                }

                foreach (var db in product.DataBases)
                {
                    logger.Info("База данных (" + db.ServerInstanceName + "): '" + db.Name + "' на сервере '" + db.SqlServer + "'.");

                    if (db.LicenseInfo != null)
                    {
                        // The license number is printed as two hex digits after the serial number.
                        // For example, serial S with number 10 gives S-0A.
                        logger.Info(string.Format("Номер лицензии: {0}-{1:X2}. Тип: {2}",
                            db.LicenseInfo.SerialNumber, db.LicenseInfo.LicenseNumber,
                            db.LicenseInfo.LicenseType));

                        // An ExpireDate of DateTime.MinValue is treated as no expiry date, so
                        // nothing is logged for it.
                        if (db.LicenseInfo.ExpireDate != DateTime.MinValue)
                            logger.Info(string.Format("Лицензия действительна до {0:d}.", db.LicenseInfo.ExpireDate));

                        // A subscription that ended before today is logged as a warning. One
                        // ending today or later is logged as information.
                        if (db.LicenseInfo.SubscriptionExpireDate < DateTime.Today)
                            logger.Warn(string.Format("Срок действия подписки истек {0:d}.", db.LicenseInfo.SubscriptionExpireDate));
                        else
                            logger.Info(string.Format("Срок действия подписки истекает {0:d}.", db.LicenseInfo.SubscriptionExpireDate));
                    }
                    else
                    {
                        logger.Warn("Система ЛЭРС УЧЕТ не активирована.");
                    }
                }
            }

            return product;
        }

        /// <summary>
        /// Starts the self-update found by the last check. It needs UpdatesFound with a
        /// SelfUpdateRequired result. On success the state stays SelfUpdating and only
        /// selfUpdate_InstallerTerminated moves it back to Ready.
        /// </summary>
        public async Task<InstallSelfUpdateResult> InstallSelfUpdate()
        {
            logger.Info("Установка самообновления.");

            CheckResultSelfUpdateRequired checkResult;

            lock (syncObject)
            {
                if (state != UpdateEngineState.UpdatesFound)
                {
                    logger.Error(string.Format("Невозможно выполнить самообновление. Неверное состояние: {0}", state.GetDescription()));

                    return new InstallSelfUpdateResult(
                        UpdateEngineErrorCode.InvalidOperation,
                        "Сначала необходимо выполнить проверку на наличие обновлений.");
                }
                if (updateContext.CheckResult.Code != CheckResultCode.SelfUpdateRequired)
                {
                    logger.Error("Невозможно установить самообновление, т.к. самообновление не требуется.");

                    return new InstallSelfUpdateResult(UpdateEngineErrorCode.InvalidOperation, "Самообновление не требуется.");
                }

                checkResult = (CheckResultSelfUpdateRequired)updateContext.CheckResult;

                state = UpdateEngineState.SelfUpdating;
            }

            try
            {
                // The distribution, signature and source all come from the stored check result.
                // The returned process id is handed to the caller.
                var pid = await selfUpdate.Install(checkResult.Distribution, checkResult.InstallerSignature, checkResult.Source);

                return new InstallSelfUpdateResult(pid);
            }
            catch (UpdateException ex)
            {
                logger.Error("Установка самообновления завершилась неудачей. " + ex.Message);
                
                lock (syncObject)
                {
                    // UpdateException keeps the context and returns to UpdatesFound, so the
                    // install can be retried without a new check.
                    state = UpdateEngineState.UpdatesFound;
                }

                return new InstallSelfUpdateResult(UpdateEngineErrorCode.ErrorOccurred, ex.Message);
            }
            catch (Exception ex)
            {
                logger.Error("Непредвиденная ошибка при установке самообновления.\r\n" + ex.ToString());

                lock (syncObject)
                {
                    updateContext = null;
                    state = UpdateEngineState.Ready;
                }

                return new InstallSelfUpdateResult(UpdateEngineErrorCode.UnhandledException, ex.ToString());
            }
        }

        /// <summary>
        /// Handles SelfUpdater's installer-exit event. Whatever the exit code, the context is
        /// dropped and the engine returns to Ready, so a new check is needed.
        /// </summary>
        void selfUpdate_InstallerTerminated(SelfUpdateExitCode exitCode)
        {
            logger.Error(string.Format("Установщик самообновления завершен: {0}.", exitCode.GetDescription()));

            lock (syncObject)
            {
                updateContext = null;
                state = UpdateEngineState.Ready;
            }

            if (exitCode == SelfUpdateExitCode.Success)
            {
                logger.Error("Установщик самообновления завершился не выполнив обновление с кодом выхода \"Успешно\".");
            }
        }

        /// <summary>
        /// Fetches the downloader under the lock only while Downloading, then calls Cancel outside
        /// the lock. If no download is running, or the downloader is not yet assigned, nothing
        /// happens.
        /// </summary>
        public void CancelDownload()
        {
            logger.Info("Отмена загрузки обновления.");
            UpdateDownloader downloader = null;

            lock (syncObject)
            {
                if (state == UpdateEngineState.Downloading)
                {
                    downloader = updateContext?.Downloader;
                }
            }

            downloader?.Cancel();
        }

        /// <summary>
        /// Downloads the product update found by the last check into the Download folder under
        /// application data. It needs UpdatesFound with ProductUpdateAvailable. It ends in
        /// DownloadComplete on success, in UpdatesFound after a cancel, subscription or update
        /// error, and in Ready with the context dropped on anything else.
        /// </summary>
        public async Task<UpdateEngineResult> DownloadUpdate(UpdateDownloader.ProgressChangedHandler progressChangedCallback)
        {
            UpdateContext context;

            lock (syncObject)
            {
                if (state != UpdateEngineState.UpdatesFound)
                {
                    string message = string.Format("Загрузка невозможна, т.к. служба обновления находится в состоянии '{0}'.", state.GetDescription());
                    logger.Error(message);

                    return new UpdateEngineResult(UpdateEngineErrorCode.InvalidOperation, message);
                }

                // The local reference lets the finally block reach this context even after a catch
                // sets updateContext to null.
                context = updateContext;

                if (context.CheckResult.Code != CheckResultCode.ProductUpdateAvailable)
                {
                    string message = "Загрузка невозможна, т.к. обновление для продукта не было найдено.";
                    logger.Error(message);

                    return new UpdateEngineResult(UpdateEngineErrorCode.InvalidOperation, message);
                }

                state = UpdateEngineState.Downloading; //Продолжаем держать объект заблокированным до тех пор, пока не будет установлено состояние.
            }

            try
            {
                var checkResult = (CheckResultProductUpdateAvailable)context.CheckResult;

                // Subscriptions are checked only when a server with databases is installed and the
                // update touches the database or file system. Every database must pass, and the
                // first one that fails stops the download.
                if (context.InstalledProduct.IsServerInstalled && context.InstalledProduct.DataBases != null)
                {
                    if (checkResult.UpdateInformation.ProductUpdate.HasDataBaseUpdates || 
                        checkResult.UpdateInformation.ProductUpdate.HasFileSystemUpdates)
                    {
                        //Ограничиваем загрузку обновлений, если срок действия подписки истек.
                        foreach (DataBaseInformation db in context.InstalledProduct.DataBases)
                        {
                            try
                            {
                                CheckSubscription(db.LicenseInfo, checkResult.UpdateInformation);
                            }
                            catch (InvalidLicenseException ex)
                            {
                                logger.Error("Загрузка обновления невозможна. " + ex.Message);
                                lock (syncObject)
                                {
                                    state = UpdateEngineState.UpdatesFound;
                                }

                                // The finally block still runs on this return. Downloader is still
                                // null here, so it has nothing to detach.
                                return new UpdateEngineResult(UpdateEngineErrorCode.InvalidSubscription, ex.Message);
                            }
                        }
                    }
                }

                try
                {
                    lock (syncObject)
                    {
                        // A download folder is created on each download and kept in the context
                        // for InstallProductUpdate. IO and access errors become UpdateException,
                        // which returns the engine to UpdatesFound.
                        context.DownloadDirectory = new DownloadDirectory(Path.Combine(Settings.GetApplicationDataPath(), "Download"));
                    }
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    throw new UpdateException("Не удалось создать папку загрузки. " + ex.Message);
                }

                var downloader = new UpdateDownloader(checkResult.UpdateInformation.DownloadList, checkResult.Source, context.DownloadDirectory);

                lock (syncObject)
                {
                    // Published under the lock so that CancelDownload can find it.
                    context.Downloader = downloader;
                }

                // The caller's callback is attached here and detached in finally before the
                // downloader reference is dropped.
                if (progressChangedCallback != null)
                    downloader.ProgressChanged += progressChangedCallback;

                await downloader.Download();

                lock (syncObject)
                {
                    state = UpdateEngineState.DownloadComplete;
                }

                return new UpdateEngineResult(UpdateEngineErrorCode.Success, "");
            }
            catch (UserCancelledException ex)
            {
                logger.Error("Загрузка обновления отменена пользователем.");

                lock (syncObject)
                {
                    state = UpdateEngineState.UpdatesFound;
                }

                return new UpdateEngineResult(UpdateEngineErrorCode.UserCancelled, ex.Message);
            }
            catch (UpdateException ex)
            {
                logger.Error("Загрузка обновления завершилась неудачей. " + ex.Message);
                
                lock (syncObject)
                {
                    state = UpdateEngineState.UpdatesFound;
                }

                return new UpdateEngineResult(UpdateEngineErrorCode.ErrorOccurred, ex.Message);
            }
            catch (Exception ex)
            {
                logger.Error("Непредвиденная ошибка при загрузке обновлений.\r\n" + ex.ToString());
                
                lock (syncObject)
                {
                    updateContext = null;
                    state = UpdateEngineState.Ready;
                }

                return new UpdateEngineResult(UpdateEngineErrorCode.UnhandledException, ex.ToString());
            }
            finally
            {
                // Runs on every exit path. Clearing Downloader makes later CancelDownload calls do
                // nothing.
                lock (syncObject)
                {
                    if (context.Downloader != null)
                    {
                        if (progressChangedCallback != null)
                            context.Downloader.ProgressChanged -= progressChangedCallback;

                        context.Downloader = null;
                    }
                }
            }
        }

        /// <summary>
        /// Throws InvalidLicenseException unless the license allows this update. The license must
        /// exist and be one of four types. It must not be expired, though Cloud skips that test and
        /// DateTime.MinValue counts as no expiry. Its subscription must not end before the update's
        /// Version.Date.
        /// </summary>
        private static void CheckSubscription(LicenseInformation license, UpdateInformation updateInfo)
        {
            if (license == null)
            {
                throw new InvalidLicenseException("Система ЛЭРС УЧЕТ не активирована на локальном компьютере.\r\n" +
                    "Подключитесь к локальному серверу и выполните активацию, либо удалите компонент \"Сервер\" с этого компьютера, если он не используется.");
            }
            if (license.LicenseType != RallatroLicenseType.Personal && license.LicenseType != RallatroLicenseType.Commercial &&
                license.LicenseType != RallatroLicenseType.Corporate && license.LicenseType != RallatroLicenseType.Cloud)
            {
                throw new InvalidLicenseException("Неверный тип лицензии.");
            }
            if (license.LicenseType != RallatroLicenseType.Cloud && license.ExpireDate != DateTime.MinValue &&
                license.ExpireDate < DateTime.Today)
            {
                throw new InvalidLicenseException("Срок действия лицензии ЛЭРС УЧЕТ на локальном компьютере истек.");
            }
            // For example, a Commercial subscription that ends one day before Version.Date throws,
            // while a Cloud license with the same dates passes. A subscription ending on or after
            // that date passes for every type.
            if (license.SubscriptionExpireDate < updateInfo.Version.Date)
            {
                switch (license.LicenseType)
                {
                    case RallatroLicenseType.Commercial:
                    case RallatroLicenseType.Corporate:
                        throw new InvalidLicenseException("Это обновление выпущено после окончания подписки.\r\n" +
                            "Обратитесь к вашему поставщику ЛЭРС УЧЕТ для продления подписки на обновления.");
                    case RallatroLicenseType.Personal:
                        throw new InvalidLicenseException("Это обновление выпущено после окончания подписки.\r\n" +
                            "Персональная версия ЛЭРС УЧЕТ требует ежегодной активации. Выполните повторную активацию системы для продления подписки на обновления.");
                    case RallatroLicenseType.Cloud:
                        break;
                    default:
                        throw new InvalidLicenseException($"Неизвестный тип лицензии {license.LicenseType}");
                }
            }
        }

        /// <summary>
        /// Installs the downloaded update synchronously. It needs DownloadComplete and moves to
        /// Installing. The finally block sets the final state: Ready or RebootPending with the
        /// context dropped, or DownloadComplete after an UpdateException so the same download can
        /// be installed again.
        /// </summary>
        public UpdateEngineResult InstallProductUpdate(UpdateInstaller.ProgressChangedHandler progressChangedCallback, bool backupDataBase)
        {
            logger.Info("Установка обновления.");

            UpdateContext context;
            UpdateInstaller installer;
            UpdateInformation updateInfo;

            lock (syncObject)
            {
                if (state != UpdateEngineState.DownloadComplete)
                {
                    string message = string.Format("Установка невозможна, т.к. служба обновления находится в состоянии '{0}'.", state.GetDescription());
                    logger.Error(message);

                    return new UpdateEngineResult(UpdateEngineErrorCode.InvalidOperation, message);
                }

                context = updateContext;
                state = UpdateEngineState.Installing;

                // The cast holds because DownloadComplete is set only by DownloadUpdate, which
                // accepts only a ProductUpdateAvailable result.
                updateInfo = ((CheckResultProductUpdateAvailable)context.CheckResult).UpdateInformation;

                installer = new UpdateInstaller(context.InstalledProduct, updateInfo, context.DownloadDirectory, context.DistributionDirectory);

                // Attached inside the lock and detached in the finally block, on every exit path.
                if (progressChangedCallback != null)
                    installer.ProgressChanged += progressChangedCallback;
            }

            // Ready is the default, so any path that does not set resultState ends in Ready.
            var resultState = UpdateEngineState.Ready;

            try
            {
                //Настройка резервного копирования.
                if (context.InstalledProduct.DataBases != null)
                {
                    // Disabled never backs up and Always always does. Any other mode takes the
                    // caller's backupDataBase flag, and the HasDataBaseUpdates test only changes
                    // what is logged.
                    foreach (var db in context.InstalledProduct.DataBases)
                    {
                        if (db.BackupMode == DataBaseBackupMode.Disabled)
                        {
                            logger.Info(db.ServerInstanceName + ": Резервное копирование базы данных отключено.");
                            db.DoBackup = false;
                        }
                        else if (db.BackupMode == DataBaseBackupMode.Always)
                        {
                            logger.Info(db.ServerInstanceName + ": Резервное копирование базы данных включено.");
                            db.DoBackup = true;
                        }
                        else
                        {
                            logger.Info(db.ServerInstanceName + ": Резервное копирование базы данных выполняется на усмотрение пользователя.");

                            if (updateInfo.ProductUpdate.HasDataBaseUpdates)
                            {
                                if (backupDataBase)
                                {
                                    logger.Info(db.ServerInstanceName + ": Пользователь согласился на создание резервной копии.");
                                }
                                else
                                {
                                    logger.Info(db.ServerInstanceName + ": Пользователь отказался от резервного копирования в этот раз.");
                                }
                            }
                            else
                            {
                                logger.Info(db.ServerInstanceName + ": Резервная копия базы данных не будет создана, т.к. обновление базы данных не требуется.");
                            }

                            db.DoBackup = backupDataBase;
                        }
                    }
                }

                //Создаем резервную копию файлов системы.
                try
                {
                    if (progressChangedCallback != null)
                    {
                        // Reported directly, with this engine as sender and progress 0, so the
                        // caller sees the system backup stage before installer.Install runs.
                        progressChangedCallback(this, new UpdateInstaller.ProgressChangedEventArgs(UpdateInstallerAction.SystemBackup, 0));
                    }

                    if (settings.EnableBackupFiles)
                    {
                        // Files are backed up only when EnableBackupFiles is set, keyed by the
                        // installed version's date, version and build.
                        UpdateBackupper.Backup(context.InstalledProduct.RootDirectory, context.InstalledProduct.Version.Date, context.InstalledProduct.Version.Version, context.InstalledProduct.Version.Build);
                    }
                }
                catch (Exception ex)
                {
                    //Отсутствие резервной копии не мешает установке обновления.
                    logger.Error("Ошибка резервного копирования системы. " + Environment.NewLine + ex.ToString());
                }

                //Устанавливаем обновления.
                installer.Install();

                //Очищаем папку загрузки.
                try
                {
                    // A failure to clear the download folder is only logged, and the install still
                    // counts as finished.
                    context.DownloadDirectory.Clear();
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    //Not a critical error
                    logger.Error("Не удалось удалить содержимое папки загрузки. " + ex.Message);
                }
                catch (Exception ex)
                {
                    logger.Error("Необработанное исключение при удалении содержимого папки загрузки.\r\n" + ex.ToString());
                }

                //Reboot if required.
                if (installer.IsRebootRequired)
                {
                    logger.Warn("Для завершения обновления необходимо перезагрузить компьютер.");
                    resultState = UpdateEngineState.RebootPending;

                    try
                    {
                        // A Win32 failure to record the flag is logged, and the engine still ends
                        // in RebootPending.
                        rm.SetRebootRequired();
                    }
                    catch (System.ComponentModel.Win32Exception ex)
                    {
                        logger.Error("Не удалось установить флаг необходимости перезагрузки. " + ex.Message);
                    }

                    if (settings.AutoRebootEnabled)
                    {
                        try
                        {
                            // For example, a timeout of 10 minutes is logged as a reboot 10
                            // minutes from now. A shutdown already in progress is only logged as a
                            // warning.
                            rm.InitiateSystemReboot(settings.AutoRebootTimeout);

                            var rebootTime = DateTime.Now + settings.AutoRebootTimeout;
                            logger.Warn(string.Format("Компьютер будет автоматически перезагружен {0:d MMMM} в {0:HH:mm:ss}", rebootTime));
                        }
                        catch (ShutdownIsInProgressException ex)
                        {
                            logger.Warn(ex.Message);
                        }
                        catch (System.ComponentModel.Win32Exception ex)
                        {
                            logger.Error("Не удалось запланировать перезагрузку компьютера. " + ex.Message);
                        }
                    }

                    // A reboot-requiring install returns RebootRequired rather than Success.
                    return new UpdateEngineResult(UpdateEngineErrorCode.RebootRequired, "Для завершения обновления требуется перезагрузка.");
                }
                else
                {
                    logger.Warn("Обновление успешно завершено.");
                    resultState = UpdateEngineState.Ready;

                    return new UpdateEngineResult(UpdateEngineErrorCode.Success, "");
                }
            }
            catch (UpdateException ex)
            {
                logger.Error("Установка обновления завершилась неудачей. " + ex.Message);
                // UpdateException keeps the context and the downloaded files and returns to
                // DownloadComplete, so the install can be retried.
                resultState = UpdateEngineState.DownloadComplete;

                return new UpdateEngineResult(UpdateEngineErrorCode.ErrorOccurred, ex.Message);
            }
            catch (Exception ex)
            {
                logger.Error("Непредвиденная ошибка при установке обновления.\r\n" + ex.ToString());
                resultState = UpdateEngineState.Ready;

                return new UpdateEngineResult(UpdateEngineErrorCode.UnhandledException, ex.ToString());
            }
            finally
            {
                // Under the lock, detaches the caller's callback and applies resultState, dropping
                // the context when the engine ends in Ready or RebootPending.
                lock (syncObject)
                {
                    if (progressChangedCallback != null)
                        installer.ProgressChanged -= progressChangedCallback;

                    if (resultState == UpdateEngineState.Ready || resultState == UpdateEngineState.RebootPending)
                        updateContext = null;

                    state = resultState;
                }
            }
        }
    }
}
