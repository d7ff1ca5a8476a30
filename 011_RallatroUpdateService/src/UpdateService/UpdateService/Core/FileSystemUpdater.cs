/*
 * Applies downloaded updates to an installed product: it deletes obsolete files, then obsolete
 * directories, then writes each updated file from the download folder into the product folder.
 * Each file is first extracted to a uniquely named temporary file beside its target and then moved
 * over it, so a failed extraction leaves the existing file untouched. A locked target is retried a
 * few times and otherwise scheduled for the next reboot. Once anything has been scheduled,
 * HasDelayedOperations stays true and later locked items are scheduled without retrying.
 * Path-mapping, IO and Win32 errors surface as UpdateException, which ends the run at the failing
 * item.
 */
namespace Rallatro.UpdateService.Core
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Threading;
    using NLog;
    using Rallatro.UpdateService.Utils;

    /// <summary>
    /// Выполняет обновление файлов продукта.
    /// </summary>
    internal class FileSystemUpdater
    {
        /// <summary>
        /// Shared by all instances.
        /// </summary>
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// 2000 ms between attempts and 5 attempts in total give at most four waits, about 8
        /// seconds per locked item, before it is scheduled for reboot.
        /// </summary>
        private const int FILE_SHARING_VIOLATION_RETRY_DELAY = 2000;
        private const int MAX_FILE_SHARING_VIOLATION_TRY_COUNT = 5;

        /// <summary>
        /// Maps product-relative names to full paths. An invalid name makes MapPath throw
        /// ArgumentException, which each operation turns into UpdateException.
        /// </summary>
        private InstalledProduct installedProduct;
        /// <summary>
        /// Source of the downloaded distributions that are decompressed or copied into place.
        /// </summary>
        private DownloadDirectory downloadDirectory;

        /// <summary>
        /// Возвращает значение, указывающее, есть ли среди выполняемых операций отложенные операции.
        /// </summary>
        public bool HasDelayedOperations { get; private set; }

        /// <summary>
        /// Создает экземпляр класса FileSystemUpdater.
        /// </summary>
        /// <param name="installedProduct">Информация об установленном продукте.</param>
        /// <param name="downloadDirectory">Папка с скачанными обновлениями, применяемыми к продукту.</param>
        public FileSystemUpdater(InstalledProduct installedProduct, DownloadDirectory downloadDirectory)
        {
            // Both collaborators are needed by every operation, so they are checked once here.
            if (installedProduct == null)
                throw new ArgumentNullException("installedProduct");
            if (downloadDirectory == null)
                throw new ArgumentNullException("downloadDirectory");

            this.installedProduct = installedProduct;
            this.downloadDirectory = downloadDirectory;
        }

        /// <summary>
        /// Выполняет обновление файлов продукта.
        /// </summary>
        /// <param name="fileList">Список обновляемых файлов.</param>
        /// <param name="obsoleteFiles">Список устаревших файлов и папок, которые требуется удалить.</param>
        /// <param name="progressReporter">Механизм отчета о ходе выполнения.</param>
        public void Update(IList<UpdateFileInformation> fileList, IList<ObsoleteEntry> obsoleteFiles, IProgress<int> progressReporter)
        {
            // Empty lists are allowed and simply skip their phase; null lists are rejected.
            if (fileList == null)
                throw new ArgumentNullException("fileList");
            if (obsoleteFiles == null)
                throw new ArgumentNullException("obsoleteFiles");

            // Progress starts at 0. Deletions are not counted, so the reported percentage only
            // moves during file updates.
            progressReporter.Report(0);

            /* Удаляем устаревшие файлы. */
            if (obsoleteFiles.Count > 0)
            {
                logger.Info("Удаление устаревших файлов и папок...");
                // Files are removed in a first pass so that directories are as empty as possible
                // before the second pass tries to delete them.
                foreach (var item in obsoleteFiles)
                {
                    if (item.Type == ObsoleteEntryType.File)
                        RemoveObsoleteFile(((ObsoleteFile)item).Path);
                }
                // A directory that still holds files is logged and left in place rather than
                // failing the run.
                foreach (var item in obsoleteFiles)
                {
                    if (item.Type == ObsoleteEntryType.Directory)
                        RemoveObsoleteDirectory(((ObsoleteDirectory)item).Path);
                }
            }

            /* Обновляем файлы. */
            if (fileList.Count > 0)
            {
                logger.Info("Обновление файлов...");
                for (int i = 0; i < fileList.Count; i++)
                {
                    var item = fileList[i];
                    UpdateFile(item);
                    // Percentage of files done, truncated. For example, with 3 files the reports
                    // are 33, 66 and 100.
                    progressReporter.Report((Int32)(((double)(i + 1) / fileList.Count) * 100));
                }
            }
        }

        private void UpdateFile(UpdateFileInformation file)
        {
            string destFileName;
            try
            {
                // A name that cannot be mapped inside the product becomes an UpdateException
                // naming the file.
                destFileName = installedProduct.MapPath(file.Name);
            }
            catch (ArgumentException ex)
            {
                throw new UpdateException(String.Format("Обновление файла {0} невозможно. {1}", file.Name, ex.Message));
            }

            /* Создаем папку для пути размещения файла. */
            string destDirectory = Path.GetDirectoryName(destFileName);
            // Missing parent folders are created. Any failure, of whatever type, is wrapped into
            // UpdateException.
            if (!Directory.Exists(destDirectory))
            {
                try
                {
                    Directory.CreateDirectory(destDirectory);
                }
                catch (Exception ex)
                {
                    throw new UpdateException(String.Format("Не удалось создать папку {0}. {1}", destDirectory, ex.Message));
                }
            }

            /* Распаковываем дистрибутив во временный файл. */
            string tempFileName = destFileName + "." + Guid.NewGuid().ToString();
            // The temporary name is the target path plus a dot and a new GUID. It sits in the same
            // folder, so the later move stays on one volume and never collides with an existing
            // file.
            try
            {
                // Overwrite is allowed, although a fresh GUID name is not expected to exist
                // already.
                downloadDirectory.CopyDistributionFile(file.Distribution, tempFileName, true);
            }
            catch (Exception ex)
            {
                if (ex is IOException || ex is UnauthorizedAccessException)
                    throw new UpdateException(String.Format("Ошибка копирования файла {0} из папки загрузки в папку продукта. {1}", file.Distribution.ToString(), ex.Message));
                else
                    throw;
            }

            /* Задаем время последней записи. */
            if (file.LastWriteTime != DateTime.MinValue)
            {
                // DateTime.MinValue means no time was supplied. The time is set on the temporary
                // file so it carries over with the move, and a failure here only produces a
                // warning.
                try
                {
                    File.SetLastWriteTime(tempFileName, file.LastWriteTime);
                }
                catch (Exception ex)
                {
                    logger.Warn(String.Format("Не удалось задать дату изменения файла {0}. {1}", destFileName, ex.Message));
                }
            }
            try
            {
                /* Устанавливаем нормальные атрибуты файла. */
                if (File.Exists(destFileName))
                {
                    try
                    {
                        // Attributes such as read-only are cleared so the replacement is not
                        // refused. A failure becomes an IOException, which the outer handler wraps
                        // into UpdateException.
                        File.SetAttributes(destFileName, FileAttributes.Normal);
                    }
                    catch (Exception ex)
                    {
                        throw new IOException("Невозможно сбросить атрибуты файла. " + ex.Message);
                    }
                }

                /* Обновляем файл. */
                int tryCount = 0;
                // Only a sharing violation leads to another attempt. Any other error leaves the
                // loop through the outer handler.
                while (true)
                {
                    tryCount++;

                    try
                    {
                        // Moves the temporary file onto the target with overwrite requested.
                        FileUtils.MoveFile(tempFileName, destFileName, true);
                        logger.Info(String.Format("Обновлен файл {0}.", destFileName));
                        break;
                    }
                    catch (FileSharingViolationException)
                    {
                        // Retries while nothing has been deferred yet and fewer than five attempts
                        // have been made. Once one item is deferred, later locked items are
                        // deferred immediately.
                        if (!HasDelayedOperations && tryCount < MAX_FILE_SHARING_VIOLATION_TRY_COUNT)
                        {
                            Thread.Sleep(FILE_SHARING_VIOLATION_RETRY_DELAY);
                            logger.Debug(String.Format("Файл {0} используется. Повторная попытка обновления файла...", destFileName));
                        }
                        else
                        {
                            // The move and a cleanup deletion of the temporary file are both
                            // registered for the next reboot, and the flag records that a reboot
                            // is needed.
                            FileUtils.ScheduleMoveFileAfterReboot(tempFileName, destFileName, true);
                            FileUtils.ScheduleDeleteFileAfterReboot(tempFileName);
                            logger.Warn(String.Format("Файл {0} используется и будет обновлен после перезагрузки компьютера.", destFileName));
                            HasDelayedOperations = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // IO and Win32 failures from the attribute reset, the move or the scheduling
                // become an UpdateException naming the target. Other exceptions propagate
                // unchanged.
                if (ex is IOException || ex is Win32Exception)
                    throw new UpdateException(String.Format("Не удалось обновить файл {0}. {1}", destFileName, ex.Message));
                else
                    throw;
            }
        }

        /// <summary>
        /// Deletes one obsolete file relative to the product folder. A file that is already gone is
        /// skipped silently.
        /// </summary>
        private void RemoveObsoleteFile(string fileName)
        {
            string destFileName;
            try
            {
                destFileName = installedProduct.MapPath(fileName);
            }
            catch (ArgumentException ex)
            {
                throw new UpdateException(String.Format("Удаление файла {0} невозможно. {1}", fileName, ex.Message));
            }
            try
            {
                if (File.Exists(destFileName))
                {
                    int tryCount = 0;
                    while (true)
                    {
                        tryCount++;

                        try
                        {
                            // Only a sharing violation is retried; other IO or Win32 errors end in
                            // UpdateException.
                            FileUtils.DeleteFile(destFileName);
                            logger.Info(String.Format("Удален файл {0}.", destFileName));
                            break;
                        }
                        catch (FileSharingViolationException)
                        {
                            // Same retry rule as for updates: at most five attempts, and none
                            // after anything has been deferred.
                            if (!HasDelayedOperations && tryCount < MAX_FILE_SHARING_VIOLATION_TRY_COUNT)
                            {
                                Thread.Sleep(FILE_SHARING_VIOLATION_RETRY_DELAY);
                                logger.Debug(String.Format("Файл {0} используется. Повторная попытка удаления...", destFileName));
                            }
                            else
                            {
                                // The deletion is deferred to the next reboot, and the flag is set
                                // so later locked items skip the retry wait.
                                FileUtils.ScheduleDeleteFileAfterReboot(destFileName);
                                logger.Warn(String.Format("Файл {0} используется и будет удален после перезагрузки компьютера.", destFileName));
                                HasDelayedOperations = true;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (ex is IOException || ex is Win32Exception)
                    throw new UpdateException(String.Format("Не удалось удалить файл {0}. {1}", destFileName, ex.Message));
                else
                    throw;
            }
        }

        /// <summary>
        /// Deletes one obsolete directory relative to the product folder. A missing directory is
        /// skipped, and a non-empty one is logged as an error and left in place.
        /// </summary>
        private void RemoveObsoleteDirectory(string directoryName)
        {
            string destDirName;
            try
            {
                destDirName = installedProduct.MapPath(directoryName);
            }
            catch (ArgumentException ex)
            {
                throw new UpdateException(String.Format("Удаление папки {0} невозможно. {1}", directoryName, ex.Message));
            }
            try
            {
                if (Directory.Exists(destDirName))
                {
                    int tryCount = 0;
                    while (true)
                    {
                        tryCount++;

                        try
                        {
                            // A directory that still has content raises
                            // DirectoryIsNotEmptyException, which ends the loop without retrying.
                            FileUtils.DeleteDirectory(destDirName);
                            logger.Info(String.Format("Удалена папка {0}.", destDirName));
                            break;
                        }
                        catch (DirectoryIsNotEmptyException)
                        {
                            logger.Error(String.Format("Невозможно удалить папку {0} т.к. папка не пуста.", destDirName));
                            break;
                        }
                        catch (FileSharingViolationException)
                        {
                            // A locked directory follows the same five-attempt rule as files.
                            if (!HasDelayedOperations && tryCount < MAX_FILE_SHARING_VIOLATION_TRY_COUNT)
                            {
                                Thread.Sleep(FILE_SHARING_VIOLATION_RETRY_DELAY);
                                logger.Debug(String.Format("Папка {0} используется. Повторная попытка удаления...", destDirName));
                            }
                            else
                            {
                                // The directory path is registered through the same reboot-time
                                // deletion helper used for files.
                                FileUtils.ScheduleDeleteFileAfterReboot(destDirName);
                                logger.Warn(String.Format("Папка {0} используется и будет удалена после перезагрузки компьютера.", destDirName));
                                HasDelayedOperations = true;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // IO and Win32 failures, including those from scheduling, become an
                // UpdateException naming the directory.
                if (ex is IOException || ex is Win32Exception)
                    throw new UpdateException(String.Format("Не удалось удалить папку {0}. {1}", destDirName, ex.Message));
                else
                    throw;
            }
        }
    }
}
