/*
 * Applies an update description to the distribution folder. Obsolete files it lists are deleted
 * first. Then each listed file is copied from the download folder to the same
 * architecture-relative location in the distribution folder. Both folders resolve a location
 * through MapPath, using the entry's architecture and location. If deleting an obsolete file fails
 * with an I/O or access error, the failure is logged and skipped. A failure to create a folder, or
 * an I/O or access error while copying, stops the update with an UpdateException.
 */
using System;
using System.IO;
using NLog;

namespace Rallatro.UpdateService.Core
{
    internal class DistributionDirectoryUpdater
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        private DistributionDirectory distributionDirectory;

        private UpdateDistributionInformation distributionUpdate;

        private DownloadDirectory downloadDirectory;

        public DistributionDirectoryUpdater(DistributionDirectory distributionDirectory, UpdateDistributionInformation distributionUpdate, DownloadDirectory downloadDirectory)
        {
            if (distributionDirectory is null)
                throw new ArgumentNullException(nameof(distributionDirectory));
            if (distributionUpdate is null)
                throw new ArgumentNullException(nameof(distributionUpdate));
            if (downloadDirectory is null)
                throw new ArgumentNullException(nameof(downloadDirectory));
            if (logger is null)
                throw new ArgumentNullException(nameof(logger));

            this.distributionDirectory = distributionDirectory;
            this.distributionUpdate = distributionUpdate;
            this.downloadDirectory = downloadDirectory;
        }

        public void Update(IProgress<int> progressReporter)
        {
            foreach (var obsoleteFile in distributionUpdate.ObsoleteFiles)
            {
                RemoveObsoleteFile(obsoleteFile);
            }
            UpdateDistributionEntry[] files = distributionUpdate.Files;
            for (var i = 0; i < files.Length; i++)
            {
                UpdateFile(files[i]);
                // The percentage is truncated after each copied file, so three files report 33, 66
                // and 100. An empty list reports nothing.
                progressReporter.Report((int)((i + 1d) / files.Length * 100));
            }
        }

        private void RemoveObsoleteFile(string obsoleteFile)
        {
            // MapPath throws ArgumentException for an absolute path or one that leaves the
            // distribution folder. That exception is not caught here and ends the update.
            var obsoleteFilePath = distributionDirectory.MapPath(obsoleteFile);
            if (File.Exists(obsoleteFilePath))
            {
                try
                {
                    File.Delete(obsoleteFilePath);
                    logger.Info($"Удален файл {obsoleteFile} в папке распространения.");
                }
                catch (Exception e)
                {
                    // Only I/O and access errors are logged and skipped. Any other exception
                    // propagates and stops the update.
                    if (e is IOException || e is UnauthorizedAccessException)
                    {
                        logger.Error($"Не удалось удалить устаревший файл {obsoleteFile} из папки распространения. {e.Message}");
                    }
                    else
                    {
                        throw;
                    }
                }
            }
        }

        private void UpdateFile(UpdateDistributionEntry file)
        {
            var destinationFile = distributionDirectory.MapPath(file.ProcessorArchitecture, file.Location);
            var sourceFile = downloadDirectory.MapPath(file.ProcessorArchitecture, file.Location);
            var destinationDirectory = Path.GetDirectoryName(destinationFile);
            if (!Directory.Exists(destinationDirectory))
            {
                try
                {
                    // Any exception from creating the folder, not only I/O errors, is turned into
                    // an UpdateException that names the folder.
                    Directory.CreateDirectory(destinationDirectory);
                }
                catch (Exception e)
                {
                    throw new UpdateException($@"Не удалось создать папку {destinationDirectory}. {e.Message}");
                }
            }
            try
            {
                // File.Copy is called without overwrite, so an existing target is deleted first.
                // If the copy then fails, no file remains at the target path.
                if (File.Exists(destinationFile))
                    File.Delete(destinationFile);
                File.Copy(sourceFile, destinationFile);
            }
            catch (Exception e)
            {
                // I/O and access errors are wrapped with the entry's text. Any other exception is
                // rethrown unchanged.
                if (e is IOException || e is UnauthorizedAccessException)
                {
                    throw new UpdateException($@"Ошибка копирования файла {file.ToString()} из папки загрузки в папку распространения. {e.Message}");
                }
                else
                {
                    throw;
                }
            }
            logger.Info($"Обновлен файл {file.ToString()} в папке распространения.");
        }
    }
}
