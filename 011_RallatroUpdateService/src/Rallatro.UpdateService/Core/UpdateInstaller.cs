/*
 * Applies a downloaded update in a fixed order and reports the current step and percentage through
 * ProgressChanged. Install first stops the listed services and processes. It then backs up and
 * updates databases, replaces product files, records the new version, runs marked files, and
 * updates the distribution folder and plugins. A finally block restarts what was stopped and asks
 * for a reboot when file operations were deferred. One FileSystemUpdater serves both the
 * product-file and plugin steps, so deferred operations from either count toward the reboot.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Diagnostics;
using NLog;
using System.Collections.Generic;
using System.Linq;

namespace Rallatro.UpdateService.Core
{
    internal class UpdateInstaller
    {
        public delegate void ProgressChangedHandler(object sender, ProgressChangedEventArgs e);

        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        private readonly UpdateInformation updateInformation;
        private readonly InstalledProduct installedProduct;
        private readonly FileSystemUpdater fileSystemUpdater;
        private readonly DistributionDirectoryUpdater distributionUpdater;
        private readonly DownloadDirectory downloadDirectory;

        /// <summary>
        /// Guards action and currentProgress, which SetCurrentProgress writes from Install and from
        /// Progress&lt;int&gt; callbacks.
        /// </summary>
        private object syncObject = new object();
        private UpdateInstallerAction action;
        private int currentProgress;
        public class ProgressChangedEventArgs
        {
            public UpdateInstallerAction CurrentAction { get; private set; }

            public int Progress { get; private set; }

            public ProgressChangedEventArgs(UpdateInstallerAction action, int progress)
            {
                this.CurrentAction = action;
                this.Progress = progress;
            }
        }
        public event ProgressChangedHandler ProgressChanged;

        public bool IsRebootRequired { get; private set; }

        public UpdateInstallerAction Action
        {
            get
            {
                lock (this.syncObject)
                {
                    return this.action;
                }
            }
        }

        public int Progress
        {
            get
            {
                lock (this.syncObject)
                {
                    return this.currentProgress;
                }
            }
        }

        /// <summary>
        /// distributionDirectory may be null unless the update has a distribution part; in that
        /// case the DistributionDirectoryUpdater is built here or the constructor throws.
        /// </summary>
        public UpdateInstaller(InstalledProduct installedProduct, UpdateInformation updateInformation, 
            DownloadDirectory downloadDirectory, DistributionDirectory distributionDirectory)
        {
            if (installedProduct == null)
                throw new ArgumentNullException("installedProduct");
            this.installedProduct = installedProduct;

            if (updateInformation == null)
                throw new ArgumentNullException("updateInformation");
            this.updateInformation = updateInformation;

            if (downloadDirectory == null)
                throw new ArgumentNullException("downloadDirectory");
            this.downloadDirectory = downloadDirectory;

            this.fileSystemUpdater = new FileSystemUpdater(this.installedProduct, this.downloadDirectory);

            if (this.updateInformation.DistributonUpdate != null)
            {
                if (distributionDirectory == null)
                    throw new ArgumentNullException("distributionDirectory");

                this.distributionUpdater = new DistributionDirectoryUpdater(distributionDirectory, this.updateInformation.DistributonUpdate, this.downloadDirectory);
            }
        }

        public void Install()
        {
            SetCurrentProgress(UpdateInstallerAction.ApplicationsStop, 0);
            AppShutdownManager shutdownManager = new AppShutdownManager();
            // Process names from the product and plugins are merged with Union, so a name listed
            // in both is added once.
            shutdownManager.Services.AddRange(this.updateInformation.ProductUpdate.ServiceList);
            if (this.updateInformation.PluginsUpdate != null)
                shutdownManager.Processes.AddRange(this.updateInformation.ProductUpdate.ProcessList.Union(this.updateInformation.PluginsUpdate.ProcessList));
            else
                shutdownManager.Processes.AddRange(this.updateInformation.ProductUpdate.ProcessList);
            // Shutdown runs before the try, so if it throws, nothing is restarted. From here on
            // the finally block restarts whatever happens.
            shutdownManager.Shutdown();

            try
            {
                if (this.installedProduct.DataBases != null)
                {
                    foreach(var dataBase in this.installedProduct.DataBases)
                    {
                        // Every database flagged for backup is backed up before any database is
                        // updated, so a failed backup stops the install before any script runs.
                        if (dataBase.DoBackup)
                        {
                            logger.Info("Создание резервной копии базы данных (" + dataBase.ServerInstanceName + ")...");
                            SetCurrentProgress(UpdateInstallerAction.DataBaseBackingUp, 0);
                            BackupDataBase(dataBase);
                        }
                    }

                    if (this.updateInformation.ProductUpdate.HasDataBaseUpdates)
                    {
                        // Progress<int> posts reports through the synchronization context captured
                        // here, or the thread pool if there is none, so reports can arrive after
                        // Update returns.
                        IProgress<int> totalProgress = new Progress<int>(delegate (int p)
                        {
                            SetCurrentProgress(UpdateInstallerAction.DataBaseUpdating, p);
                        });

                        // One updater, built from the full script list, is reused for each
                        // database in turn.
                        DataBaseUpdater dataBaseUpdater = new DataBaseUpdater(this.updateInformation.ProductUpdate.ScriptList, this.downloadDirectory);
                        foreach(var dataBase in this.installedProduct.DataBases)
                        {
                            logger.Info("Обновление базы данных (" + dataBase.ServerInstanceName + ")...");
                            SetCurrentProgress(UpdateInstallerAction.DataBaseUpdating, 0);
                            dataBaseUpdater.Update(dataBase.ConnectionString, totalProgress);
                            logger.Info("Обновление базы данных (" + dataBase.ServerInstanceName + ") успешно завершено.");
                        }
                    }
                }

                // Also true when the update only deletes obsolete files and adds none.
                if (this.updateInformation.ProductUpdate.HasFileSystemUpdates)
                {
                    logger.Info("Обновление файловой системы...");
                    this.fileSystemUpdater.Update(
                        this.updateInformation.ProductUpdate.FileList,
                        this.updateInformation.ProductUpdate.ObsoleteList,
                        new Progress<int>(delegate (int p)
                        {
                            SetCurrentProgress(UpdateInstallerAction.FileSystemUpdating, p);
                        }));

                    logger.Info("Обновление файловой системы успешно завершено.");
                }

                // The version is recorded after the database and file updates succeed but before
                // runnable files, the distribution folder and plugins. A failure in those later
                // steps leaves the new version recorded.
                InstalledProduct.SetVersion(this.updateInformation.Version);

                // Only product files are passed here; plugin files with Run set are not launched.
                RunUpdatedFiles(this.updateInformation.ProductUpdate.FileList);

                // The constructor builds distributionUpdater whenever DistributonUpdate is
                // non-null, or throws.
                if (this.updateInformation.DistributonUpdate != null && 
                    this.updateInformation.DistributonUpdate.HasUpdates && 
                    this.distributionUpdater != null)
                {
                    logger.Info("Обновление папки распространения...");
                    SetCurrentProgress(UpdateInstallerAction.DistributionDirectoryUpdating, 0);
                    this.distributionUpdater.Update(new Progress<int>(delegate (int p)
                    {
                        SetCurrentProgress(UpdateInstallerAction.DistributionDirectoryUpdating, p);
                    }));

                    logger.Info("Обновление папки распространения успешно завершено.");
                }

                if (this.updateInformation.PluginsUpdate != null && this.updateInformation.PluginsUpdate.HasUpdates)
                {
                    logger.Info("Обновление внешних модулей...");
                    // Plugins reuse the same FileSystemUpdater with no obsolete entries, so
                    // nothing is deleted in this step.
                    this.fileSystemUpdater.Update(
                        this.updateInformation.PluginsUpdate.Plugins,
                        new ObsoleteEntry[0],
                        new Progress<int>(delegate (int p)
                        {
                            SetCurrentProgress(UpdateInstallerAction.PluginsUpdating, p);
                        }));

                    logger.Info("Обновление внешних модулей успешно завершено.");
                }

                // Checked after both file steps, so deferred replacements from either one require
                // a reboot.
                if (this.fileSystemUpdater.HasDelayedOperations)
                    this.IsRebootRequired = true;
            }
            finally
            {
                // Runs after a failure too. IsRebootRequired is then false unless it was set
                // before the exception, so services and processes restart without a reboot.
                SetCurrentProgress(UpdateInstallerAction.ApplicationsRestart, 0);
                shutdownManager.Restart(this.IsRebootRequired);
                SetCurrentProgress(UpdateInstallerAction.Finished, 100);
            }
        }

        /// <summary>
        /// Starts each file with Run set, hidden and without a window, one at a time. Each gets up
        /// to 30 seconds (30 × 1000 ms) to exit before the next starts. A failed start is logged
        /// and does not stop the install.
        /// </summary>
        private void RunUpdatedFiles(IEnumerable<UpdateFileInformation> fileList)
        {
            IEnumerable<UpdateFileInformation> runFileList = fileList.Where(x => x.Run);

            foreach (UpdateFileInformation file in runFileList)
            {
                string fileNameToRun = this.installedProduct.MapPath(file.Name);
                string message = "Запускается приложение " + fileNameToRun;
                if (!String.IsNullOrEmpty(file.RunArgs))
                    message += " " + file.RunArgs;
                logger.Info(message);

                ProcessStartInfo psi = new ProcessStartInfo
                {
                    FileName = fileNameToRun,
                    Arguments = file.RunArgs ?? string.Empty,
                    CreateNoWindow = true,
                    WindowStyle = ProcessWindowStyle.Hidden
                };

                try
                {
                    Process process = Process.Start(psi);

                    // Process.Start can return null when no new process is started, for example
                    // when an existing process is reused.
                    if (process != null)
                        process.WaitForExit(30 * 1000);
                }
                catch (Exception ex)
                {
                    logger.Error(String.Format("Ошибка запуска процесса {0}. {1}", fileNameToRun, ex));
                }
            }
        }

        /// <summary>
        /// Connects, builds a timestamped backup file name and runs the backup. Connection
        /// failures, an invalid backup folder and SQL errors are each rethrown as UpdateException.
        /// </summary>
        private static void BackupDataBase(DataBaseInformation dataBase)
        {
            using (DataBaseClient dataBaseClient = new DataBaseClient(dataBase.ConnectionString))
            {
                try
                {
                    dataBaseClient.Connect();
                }
                catch (Exception ex)
                {
                    throw new UpdateException("Не удалось установить соединение с базой данных. " + ex.Message);
                }

                logger.Info("Установлено соединение с базой данных {0} на {1}.", dataBaseClient.DataBaseName, dataBaseClient.SqlServer);

                // The name is the database name, "_", the local time as yyyyMMddHHmmss (14 digits)
                // and ".bak". With an empty BackupDirectory the bare name is used.
                string fileName = String.Format("{0}_{1:yyyyMMddHHmmss}.bak", dataBase.Name, DateTime.Now);
                try
                {
                    // Path.Combine throws ArgumentException for invalid path characters in the
                    // folder, and this becomes an UpdateException that names the folder.
                    if (dataBase.BackupDirectory.Length > 0)
                        fileName = Path.Combine(dataBase.BackupDirectory, fileName);
                }
                catch (ArgumentException ex)
                {
                    throw new UpdateException(String.Format("Невозможно выполнить резервное копирование базы данных в папку '{0}'. {1}\r\n\r\nИзмените папку в системных параметрах Сигма-Мониторинг.", dataBase.BackupDirectory, ex.Message));
                }

                try
                {
                    dataBaseClient.BackupDataBase(fileName);
                }
                catch(SqlException ex)
                {
                    throw new UpdateException("Не удалось создать резервную копию базы данных. " + ex.Message);
                }

                logger.Info("Резервное копирование базы данных успешно выполнено в файл {0}.", fileName);
            }
        }

        /// <summary>
        /// Sets both fields together under the lock, then raises the event outside it, so handlers
        /// run without holding the lock.
        /// </summary>
        private void SetCurrentProgress(UpdateInstallerAction action, int progress)
        {
            lock (this.syncObject)
            {
                this.action = action;
                this.currentProgress = progress;
            }

            this.OnProgressChanged();
        }

        private void OnProgressChanged()
        {
            if (this.ProgressChanged != null)
                this.ProgressChanged(this, new ProgressChangedEventArgs(this.Action, this.currentProgress));
        }
    }
}
