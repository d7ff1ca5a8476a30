/*
 * Downloads each entry of a DownloadList into a DownloadDirectory, one after another. A file is
 * reused when it is already on disk with the right size and checksum, or when the same checksum
 * was fetched earlier in the run. While Download awaits DownloadFile for each entry, a timer
 * reports progress through ProgressChanged. The byte counter, current file name and cancel flag
 * are shared by the download path, the UpdateSource byte callback, the timer and Cancel, so they
 * are read and written under syncObject.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using NLog;
using Rallatro.Utils;
using Rallatro.UpdateService.Utils;

namespace Rallatro.UpdateService.Core
{
    internal class UpdateDownloader
    {
        /// <summary>
        /// Progress snapshot passed to handlers. Speed comes from DownloadSpeedCalculator.Calc and
        /// is 0 in the final report.
        /// </summary>
        public class ProgressChangedEventArgs
        {
            public string FileName { get; private set; }

            public long DownloadedBytes { get; private set; }

            public long TotalBytes { get; private set; }

            public int Speed { get; private set; }

            public ProgressChangedEventArgs(string fileName, long downloadedBytes, long totalBytes, int speed)
            {
                this.FileName = fileName;
                this.DownloadedBytes = downloadedBytes;
                this.TotalBytes = totalBytes;
                this.Speed = speed;
            }
        }
        public delegate void ProgressChangedHandler(object sender, ProgressChangedEventArgs e);

        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        private DownloadList downloadList;
        private readonly UpdateSource updateSource;
        private DownloadDirectory downloadDirectory;

        /// <summary>
        /// Guards currentFileName, downloadedBytes and isCancelled, which are written by the
        /// download path and Cancel and read by the timer callback on another thread.
        /// </summary>
        private object syncObject = new object();
        private string currentFileName = "";

        /// <summary>
        /// Running total across all files. The byte callbacks from UpdateSource add to it, and so
        /// do whole-file additions when a file is reused from disk or copied.
        /// </summary>
        private long downloadedBytes;
        private bool isCancelled;

        public string CurrentFileName
        {
            get
            {
                lock (syncObject)
                {
                    return this.currentFileName;
                }
            }
        }

        public long DownloadedBytes
        {
            get
            {
                lock (syncObject)
                {
                    return this.downloadedBytes;
                }
            }
        }

        public long TotalBytes
        {
            get
            {
                return this.downloadList.TotalSize;
            }
        }

        private bool IsCancelled
        {
            get
            {
                lock (this.syncObject)
                {
                    return this.isCancelled;
                }
            }
        }

        private DownloadSpeedCalculator speedCalculator = new DownloadSpeedCalculator();

        public UpdateDownloader(DownloadList downloadList, UpdateSource updateSource, DownloadDirectory downloadDirectory)
        {
            if (updateSource == null)
                throw new ArgumentNullException("updateSource");

            if (downloadDirectory == null)
                throw new ArgumentNullException("downloadDirectory");

            if (logger == null)
                throw new ArgumentNullException("logger");

            if (downloadList == null)
                throw new ArgumentNullException("downloadList");

            this.downloadList = downloadList;
            this.updateSource = updateSource;
            this.downloadDirectory = downloadDirectory;
        }

        /// <summary>
        /// Throws UserCancelledException when cancelled between files and UpdateException when a
        /// file fails. The final report, with an empty file name and speed 0, is raised only after
        /// every file has succeeded.
        /// </summary>
        public async Task Download()
        {
            logger.Info("Загрузка файлов...");
            logger.Info(String.Format("Количество загружаемых файлов: {0}.", this.downloadList.Count));
            logger.Info(String.Format("Общий размер загружаемых файлов: {0:n2} Мб.", this.TotalBytes / 1024.0 / 1024.0));

            this.speedCalculator.Reset();
            // A due time of 0 fires the first report at once, and a period of 200 ms gives about
            // five reports a second. These are raised on a thread-pool thread, not the caller's.
            Timer progressTimer = new Timer(progressTimer_Callback, null, 0, 200);
            // Maps a checksum in hex to the local path that received that content, so later
            // entries with identical content are copied instead of downloaded again.
            Dictionary<string, string> downloadedFiles = new Dictionary<string, string>();
            try
            {            
                foreach (UpdateDistributionEntry distribution in this.downloadList)
                {
                    if (this.IsCancelled)
                        throw new UserCancelledException();

                    try
                    {
                        await DownloadFile(distribution, downloadedFiles);
                    }
                    catch (Exception ex) when (ex is UpdateException || ex is InvalidChecksumException)
                    {
                        throw new UpdateException(String.Format("Не удалось загрузить файл {0}. {1}", distribution.ToString(), ex.Message));
                    }
                }
            }
            finally
            {
                progressTimer.Dispose();
            }

            OnProgressChanged(new ProgressChangedEventArgs("", this.DownloadedBytes, this.TotalBytes, 0));
            logger.Info("Загрузка всех файлов завершена.");
        }

        private void progressTimer_Callback(object state)
        {
            var speed = this.speedCalculator.Calc(this.DownloadedBytes);
            OnProgressChanged(new ProgressChangedEventArgs(this.CurrentFileName, this.DownloadedBytes, this.TotalBytes, speed));
        }

        /// <summary>
        /// Resolves the target path, then tries three sources in order: an existing file with
        /// matching size and checksum, a copy of content fetched earlier in this run, and a network
        /// download followed by checksum verification.
        /// </summary>
        private async Task DownloadFile(UpdateDistributionEntry distribution, Dictionary<string, string> downloadedFiles)
        {
            // Проверяем файл на наличие в ранее загруженных файлах по контрольной сумме
            logger.Info(String.Format("Загрузка файла {0}...", distribution.ToString()));

            // The hex form is the key into downloadedFiles, so two entries with equal checksum
            // bytes share one download.
            string checksum = distribution.Checksum.ToHex();

            lock (this.syncObject)
            {
                this.currentFileName = distribution.ToString();
            }

            string downloadFileName = downloadDirectory.MapPath(distribution.ProcessorArchitecture, distribution.Location);

            string downloadFileNamePath = Path.GetDirectoryName(downloadFileName);
            // If the folder has to be created, no file can exist in it yet, so the existing-file
            // check runs only in the else branch.
            if (!Directory.Exists(downloadFileNamePath))
            {
                try
                {
                    Directory.CreateDirectory(downloadFileNamePath);
                }
                catch (Exception ex)
                {
                    throw new UpdateException(String.Format("Невозможно создать папку {0}. {1}", downloadFileNamePath, ex.Message));
                }                
            }
            else
            {
                FileInfo destFile = new FileInfo(downloadFileName);
                if (destFile.Exists)
                {
                    // Файл с тем же именем уже присутствует, проверяем его размер и контрольную сумму
                    if (destFile.Length == distribution.Size && ChecksumVerifier.VerifyFile(downloadFileName, distribution.Checksum))
                    {
                        logger.Info(String.Format("Файл {0} уже был загружен ранее, пропускаем загрузку.", distribution.ToString()));

                        lock (this.syncObject)
                            this.downloadedBytes += destFile.Length;
                        downloadedFiles[checksum] = downloadFileName;
                        return;
                    }
                    else
                    {
                        // Удаляем существующий файл
                        try
                        {
                            // An existing file that fails the size or checksum test is deleted. If
                            // the delete fails, this entry aborts with UpdateException.
                            File.Delete(downloadFileName);
                        }
                        catch (Exception ex)
                        {
                            throw new UpdateException(String.Format("Невозможно удалить существующий файл {0}. {1}", downloadFileName, ex.Message));
                        }
                    }
                }
            }

            // Пытаемся получить файл из ранее загруженных по хешу файлов
            string downloadedFileName;
            if (downloadedFiles.TryGetValue(checksum, out downloadedFileName))
            {
                logger.Info($"Файл '{distribution}' уже был загружен ранее под именем '{downloadedFileName}'. Копируем локально");

                // Copies content already placed for another location. The copy's actual length,
                // not the entry's Size, is added to the counter.
                File.Copy(downloadedFileName, downloadFileName, true);

                // посчитать загруженный объем выполнения
                var fileInfo = new FileInfo(downloadFileName);
                lock (syncObject)
                    this.downloadedBytes += fileInfo.Length;

                return;
            }

            if (this.IsCancelled)
                throw new UserCancelledException();

            // Bytes arrive through updateSource_BytesDownloaded, which adds them to the shared
            // counter and can ask for cancellation through e.Cancel.
            await this.updateSource.DownloadFile(distribution.ProcessorArchitecture, distribution.Location, downloadFileName, this.updateSource_BytesDownloaded);

            downloadedFiles[checksum] = downloadFileName;

            // Throwing here stops a cancelled transfer before checksum verification and the
            // success log.
            if (this.IsCancelled)
                throw new UserCancelledException();

            // Проверяем контрольную сумму загруженного файла
            if (!ChecksumVerifier.VerifyFile(downloadFileName, distribution.Checksum))
            {
                // Удаляем файл с неверной контрольной суммой
                try
                {
                    // A failed delete is only logged, so the checksum error below is still the
                    // exception that propagates.
                    File.Delete(downloadFileName);
                }
                catch (Exception ex)
                {
                    logger.Error(String.Format("Невозможно удалить существующий файл {0}. {1}", downloadFileName, ex.Message));
                }

                throw new InvalidChecksumException("Неверная контрольная сумма файла. Попробуйте выполнить обновление повторно.");
            }
                        
            logger.Info(String.Format("Файл {0} загружен.", distribution.ToString()));
        }

        /// <summary>
        /// Runs for each chunk that UpdateSource reports. e.DownloadedBytes is added to the
        /// counter, so it is treated as an increment and not a running total.
        /// </summary>
        private void updateSource_BytesDownloaded(UpdateSource.DownloadProgressEventArgs e)
        {
            lock (this.syncObject)
            {
                this.downloadedBytes += e.DownloadedBytes;
            }

            if (this.IsCancelled)
                e.Cancel = true;
        }

        /// <summary>
        /// Only sets the flag. The running download notices it at the next file boundary, before or
        /// after the network call, or at the next byte callback.
        /// </summary>
        public void Cancel()
        {
            lock (this.syncObject)
            {
                this.isCancelled = true;
            }
        }

        public event ProgressChangedHandler ProgressChanged;
        private void OnProgressChanged(ProgressChangedEventArgs e)
        {
            if (this.ProgressChanged != null)
                this.ProgressChanged(this, e);
        }
    }
}
