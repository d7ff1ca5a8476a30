/*
 * Works out which files in a local distribution folder must be refreshed from an update source,
 * and which files already there are no longer referenced and should be removed. Check runs the
 * same pass for x86 and then amd64. Each pass reads the updater manifest and the product manifest
 * from the source and compares each with the copy already in the folder. Where needed, it queues
 * every entry whose local file is missing or differs in size or SHA1 checksum. Each pass also
 * collects every location the source manifests name, then scans the folder and reports any file
 * outside that set as obsolete. Results accumulate in two instance lists that exist only while
 * Check runs, so calls on one instance must not overlap.
 */
namespace Rallatro.UpdateService.Core
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading.Tasks;
    using Rallatro.UpdateService.Utils;
    using NLog;

    /// <summary>
    /// Проверяет наличие обновлений в папке распространения.
    /// </summary>
    internal class DistributionUpdateChecker
    {
        /// <summary>
        /// One logger is shared by all instances of the class.
        /// </summary>
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Entries to synchronise, filled by the per-architecture checks. It is non-null only
        /// inside Check, so the helpers that add to it work only when reached from Check.
        /// </summary>
        private List<UpdateDistributionEntry> fileList;
        /// <summary>
        /// Paths of obsolete files, relative to the distribution root, collected by the folder
        /// scan.
        /// </summary>
        private List<String> obsoleteList;
        /// <summary>
        /// Maps an architecture and a location to a path on disk, and supplies RootPath, which is
        /// used to shorten obsolete file paths.
        /// </summary>
        private DistributionDirectory directory;

        /// <summary>
        /// Создает экземпляр класса DistributionUpdateChecker.
        /// </summary>
        /// <param name="directory">Папка распространения.</param>
        public DistributionUpdateChecker(DistributionDirectory directory)
        {
            // The folder is required because every path comparison and file check goes through its
            // MapPath.
            if (directory == null)
                throw new ArgumentNullException("directory");
            if (logger == null)
                throw new ArgumentNullException("logger");

            this.directory = directory;
        }

        /// <summary>
        /// Проверяет наличие обновлений в папке распространения.
        /// </summary>
        /// <param name="source">Источник обновлений.</param>
        /// <returns>Информация об обновлении  папки распространения.</returns>
        public async Task<UpdateDistributionInformation> Check(UpdateSource source)
        {
            // Without a source there are no manifests to compare against, so the call fails before
            // any state is touched.
            if (source == null)
                throw new ArgumentNullException("source");

            // Fresh lists on every call keep entries from an earlier call out of this result. The
            // capacity of 10 only pre-sizes the lists.
            fileList = new List<UpdateDistributionEntry>(10);
            obsoleteList = new List<string>(10);
            try
            {
                // x86 is checked before amd64. An exception from either pass leaves Check with no
                // partial result.
                await CheckArchitecture(source, ProcessorArchitectureType.x86);
                await CheckArchitecture(source, ProcessorArchitectureType.amd64);
                // ToArray takes copies before the finally block clears the fields, so the returned
                // object does not depend on the lists being reset.
                return new UpdateDistributionInformation(fileList.ToArray(), obsoleteList.ToArray());
            }
            finally
            {
                // The fields are cleared even when a pass throws, so no list survives into the
                // next call.
                fileList = null;
                obsoleteList = null;
            }
        }

        /// <summary>
        /// Runs the self-update check, the product check and the obsolete scan for one
        /// architecture, always in that order.
        /// </summary>
        private async Task CheckArchitecture(UpdateSource source, ProcessorArchitectureType processorArchitecture)
        {
            logger.Info(String.Format("Проверка обновлений папки распространения для архитектуры {0}...", processorArchitecture));

            // Receives every location named by the source manifests for this architecture. It must
            // be complete before the obsolete scan, which is why both manifest checks run first.
            List<DistributionEntryBase> totalFileList = new List<DistributionEntryBase>();
            await CheckSelfUpdate(source, processorArchitecture, totalFileList);
            await CheckProduct(source, processorArchitecture, totalFileList);
            CheckObsoleteFiles(processorArchitecture, totalFileList);
        }

        private void CheckObsoleteFiles(ProcessorArchitectureType processorArchitecture, List<DistributionEntryBase> totalFileList)
        {
            // An empty location maps to the architecture's own folder. If that folder does not
            // exist there is nothing to scan and nothing is reported.
            string path = directory.MapPath(processorArchitecture, "");
            if (Directory.Exists(path))
            {
                var dirInfo = new DirectoryInfo(path);
                ScanDirectoryForObsoleteFiles(dirInfo, totalFileList);
            }
        }

        private void ScanDirectoryForObsoleteFiles(DirectoryInfo dirInfo, List<DistributionEntryBase> totalFileList)
        {
            // Subdirectories are scanned recursively. Only files can be reported as obsolete;
            // directories themselves never are.
            var fileInfos = dirInfo.GetFileSystemInfos();
            foreach (var fileInfo in fileInfos)
            {
                if (fileInfo is DirectoryInfo)
                    ScanDirectoryForObsoleteFiles((DirectoryInfo)fileInfo, totalFileList);
                else if (!ListContainsFile(fileInfo.FullName, totalFileList))
                {
                    // The path is made relative by removing RootPath and one separator. For
                    // example, with RootPath "C:\Dist" the file "C:\Dist\x86\a.dll" is reported as
                    // "x86\a.dll".
                    string shortName = fileInfo.FullName.Substring(directory.RootPath.Length + 1);
                    logger.Info(String.Format("+ Необходимо удалить устаревший файл {0} из папки распространения.", shortName));
                    obsoleteList.Add(shortName);
                }
            }
        }

        /// <summary>
        /// Linear search that maps each entry back to a full path and compares it with the file's
        /// full path, ignoring case (the third argument is true). The cost grows with files times
        /// entries.
        /// </summary>
        private bool ListContainsFile(string path, List<DistributionEntryBase> totalFileList)
        {
            foreach (var entry in totalFileList)
            {
                if (String.Compare(path, directory.MapPath(entry.ProcessorArchitecture, entry.Location), true) == 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Compares the updater manifest for one architecture. It queues the updater distribution
        /// file and the manifest itself for sync unless the local manifest has a higher version.
        /// </summary>
        private async Task CheckSelfUpdate(UpdateSource source, ProcessorArchitectureType processorArchitecture, List<DistributionEntryBase> totalFileList)
        {
            const string SELF_UPDATE_MANIFEST_NAME = "Rallatro-UpdaterManifest.xml";

            byte[] sourceManifestData;
            try
            {
                // A download failure is rethrown with the architecture added. Only the original
                // message is kept, not the exception itself.
                sourceManifestData = await source.ReadFile(processorArchitecture, SELF_UPDATE_MANIFEST_NAME);
            }
            catch (UpdateException ex)
            {
                throw new UpdateException(String.Format(
                    "Не удалось загрузить манифест самообновления для архитектуры {0}. {1}", processorArchitecture, ex.Message));
            }
            // Parse errors in the source manifest are not caught here, so a bad source manifest
            // aborts the whole Check.
            var sourceManifest = ManifestParser.ParseUpdaterManifest(sourceManifestData, ManifestParser.ManifestEncoding, processorArchitecture);
            // Stays null when the local manifest is absent, unreadable or unparsable. All three
            // cases are treated the same way below.
            var distributionManifest = default(Xsd.Updater.UpdaterManifest);
            byte[] distributionManifestData = null;
            var distributionManifestFileName = directory.MapPath(processorArchitecture, SELF_UPDATE_MANIFEST_NAME);
            if (File.Exists(distributionManifestFileName))
            {
                try
                {
                    distributionManifestData = File.ReadAllBytes(distributionManifestFileName);
                }
                catch (Exception ex)
                {
                    // Read failures caused by IO or access rights are only logged, leaving the
                    // data null. Any other exception propagates.
                    if (ex is IOException || ex is UnauthorizedAccessException)
                    {
                        logger.Error("Не удалось считать файл манифеста самообновления из папки распространения. " + ex.Message);
                    }
                    else
                        throw;
                }

                if (distributionManifestData != null)
                {
                    try
                    {
                        distributionManifest = ManifestParser.ParseUpdaterManifest(distributionManifestData, ManifestParser.ManifestEncoding, processorArchitecture);
                    }
                    catch (Exception ex)
                    {
                        // A corrupt local manifest is deleted on a best-effort basis and treated
                        // as absent, so the source copy gets queued.
                        if (ex is InvalidManifestException || ex is UpdateException)
                        {
                            logger.Error(String.Format("Не удалось загрузить манифест самообновления из папки распространения. {0} Манифест будет загружен из источника.", ex.Message));
                            TryDeleteManifest(distributionManifestFileName);
                        }
                        else
                            throw;
                    }
                }
            }
            else
            {
                logger.Info("Манифест самообновления отсутствует в папке распространения.");
            }

            /* Если манифест в папке распространения отсутствует, исключен или его версия не превышает версию источника, то синхронизировать файлы в папке распространения. */
            if (distributionManifest == null || distributionManifest.Updater.Version <= sourceManifest.Updater.Version)
            {
                // Sync is skipped only when the local version is strictly higher. For example,
                // local 2.1 against source 2.0 skips, while 2.0 against 2.0 still checks the
                // files, so a damaged copy with the same version is repaired.
                var distribution = UpdateChecker.CreateUpdateDistributionEntry(sourceManifest.Updater.Distribution, processorArchitecture);
                if (IsFileSyncRequired(distribution))
                {
                    logger.Info(String.Format("+ Необходимо синхронизировать файл {0} в папке распространения.", distribution.ToString()));
                    fileList.Add(distribution);
                }
                // The manifest is distributed as an original file whose expected size and SHA1
                // come from the bytes just downloaded. Any byte difference in the local copy
                // therefore causes a resync.
                var checksum = ChecksumCalculator.CalculateDataSHA1(sourceManifestData);
                var manifestDistribution = new UpdateDistributionEntry(processorArchitecture, SELF_UPDATE_MANIFEST_NAME, UpdateDistributionType.OriginalFile, sourceManifestData.Length, checksum);
                if (IsFileSyncRequired(manifestDistribution))
                {
                    logger.Info(String.Format("+ Необходимо синхронизировать манифест самообновления {0} в папке распространения.", manifestDistribution.ToString()));
                    fileList.Add(manifestDistribution);
                }
            }

            /* Заполняем total file list. */
            totalFileList.Add(new DistributionEntryBase(processorArchitecture, SELF_UPDATE_MANIFEST_NAME));
            // Both locations are recorded even when sync was skipped, so the obsolete scan never
            // reports them.
            totalFileList.Add(new DistributionEntryBase(processorArchitecture, sourceManifest.Updater.Distribution.Location));
        }

        /// <summary>
        /// Same flow as the self-update check, but it compares product Build numbers and covers
        /// every file and script that the product manifest lists.
        /// </summary>
        private async Task CheckProduct(UpdateSource source, ProcessorArchitectureType processorArchitecture, List<DistributionEntryBase> totalFileList)
        {
            const string PRODUCT_MANIFEST_NAME = "Rallatro-ProductManifest.xml";

            byte[] sourceManifestData;
            try
            {
                sourceManifestData = await source.ReadFile(processorArchitecture, PRODUCT_MANIFEST_NAME);
            }
            catch (UpdateException ex)
            {
                throw new UpdateException(String.Format(
                    "Не удалось загрузить манифест обновления продукта для архитектуры {0}. {1}", processorArchitecture, ex.Message));
            }
            // As with the updater manifest, a parse failure of the source copy is not caught and
            // ends the Check.
            var sourceManifest = ManifestParser.ParseProductManifest(sourceManifestData, ManifestParser.ManifestEncoding, processorArchitecture);
            var distributionManifest = default(Xsd.Product.ProductManifest);
            byte[] distributionManifestData = null;
            var distributionManifestFileName = directory.MapPath(processorArchitecture, PRODUCT_MANIFEST_NAME);
            if (File.Exists(distributionManifestFileName))
            {
                try
                {
                    // Only IO and access errors are filtered into the log, which leaves the data
                    // null; other exceptions propagate.
                    distributionManifestData = File.ReadAllBytes(distributionManifestFileName);
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    logger.Error("Не удалось считать файл манифеста обновления продукта из папки распространения. " + ex.Message);
                }
                if (distributionManifestData != null)
                {
                    try
                    {
                        // Only manifest or update errors lead to deletion and fallback to the
                        // source copy; other parse exceptions propagate.
                        distributionManifest = ManifestParser.ParseProductManifest(distributionManifestData, ManifestParser.ManifestEncoding, processorArchitecture);
                    }
                    catch (Exception ex) when (ex is InvalidManifestException || ex is UpdateException)
                    {
                        logger.Error(String.Format("Не удалось загрузить манифест обновления продукта из папки распространения. {0} Манифест будет загружен из источника.", ex.Message));
                        TryDeleteManifest(distributionManifestFileName);
                    }
                }
            }
            else
            {
                logger.Info("Манифест обновления продукта отсутствует в папке распространения.");
            }

            // GetFiles is a lazy iterator, so it is enumerated twice: once for sync and once for
            // the reference list.
            var files = GetFiles(sourceManifest.Product);
            /* Если манифест в папке распространения отсутствует, исключен или его сборка не превышает сборку источника, то синхронизировать файлы в папке распространения. */
            if (distributionManifest == null || distributionManifest.Product.Build <= sourceManifest.Product.Build)
            {
                // Runs only when the local manifest is missing or its Build is not greater than
                // the source's. Equal builds still verify each file.
                foreach (var file in files)
                {
                    var distribution = UpdateChecker.CreateUpdateDistributionEntry(file, processorArchitecture);
                    if (IsFileSyncRequired(distribution))
                    {
                        logger.Info(String.Format("+ Необходимо синхронизировать файл {0} в папке распространения.", distribution.ToString()));
                        fileList.Add(distribution);
                    }
                }
                // The checksum is computed from the downloaded manifest bytes, so the local
                // manifest is replaced whenever its content differs.
                var checksum = ChecksumCalculator.CalculateDataSHA1(sourceManifestData);
                var manifestDistribution = new UpdateDistributionEntry(processorArchitecture, PRODUCT_MANIFEST_NAME, UpdateDistributionType.OriginalFile, sourceManifestData.Length, checksum);
                if (IsFileSyncRequired(manifestDistribution))
                {
                    logger.Info(String.Format("+ Необходимо синхронизировать манифест обновления продукта {0} в папке распространения.", manifestDistribution.ToString()));
                    fileList.Add(manifestDistribution);
                }
            }

            /* Заполняем total file list. */
            totalFileList.Add(new DistributionEntryBase(processorArchitecture, PRODUCT_MANIFEST_NAME));
            // Every manifest file is recorded whether or not sync ran, which protects it from the
            // obsolete scan.
            foreach (var file in files)
            {
                totalFileList.Add(new DistributionEntryBase(processorArchitecture, file.Location));
            }
        }

        /// <summary>
        /// Deletion failures from IO or access rights are logged and ignored. The caller already
        /// treats the manifest as absent either way.
        /// </summary>
        private void TryDeleteManifest(string fileName)
        {
            try
            {
                File.Delete(fileName);
            }
            catch (Exception ex)
            {
                if (ex is IOException || ex is UnauthorizedAccessException)
                {
                    logger.Error("Не удалось удалить манифест обновления продукта из папки распространения. " + ex.Message);
                }
                else
                    throw;
            }
        }

        /// <summary>
        /// Yields, for each component, the distributions of its files and then those of its
        /// database scripts. A component whose file-system or database section is null, or has a
        /// null list, contributes nothing from that section.
        /// </summary>
        private static IEnumerable<Xsd.Distribution> GetFiles(Xsd.Product.Product product)
        {
            foreach (var component in product.Components)
            {
                if (component.FileSystem != null && component.FileSystem.Files != null)
                {
                    foreach (var item in component.FileSystem.Files)
                        yield return item.Distribution;
                }
                if (component.DataBase != null && component.DataBase.Scripts != null)
                {
                    foreach (var item in component.DataBase.Scripts)
                        yield return item.Distribution;
                }
            }
        }

        /// <summary>
        /// Определяет, необходимо ли синхронизировать распространяемый файл.
        /// </summary>
        /// <param name="distribution">Информация о распространяемом файле.</param>
        /// <returns><c>true</c> если файл распространения необходимо синхронизировать, иначе <c>false</c>.</returns>
        private bool IsFileSyncRequired(UpdateDistributionEntry distribution)
        {
            // Checks run from cheapest to most costly: a missing file returns true at once, then a
            // size mismatch does, and only then is the whole file checksummed.
            string fileName = directory.MapPath(distribution.ProcessorArchitecture, distribution.Location);
            if (!File.Exists(fileName))
                return true;
            try
            {
                var fileInfo = new FileInfo(fileName);
                if (fileInfo.Length != distribution.Size)
                    return true;
            }
            catch (Exception ex)
            {
                // An IOException while reading the length becomes an UpdateException naming the
                // file. This includes a file removed after the existence check.
                if (ex is IOException)
                {
                    throw new UpdateException(String.Format("Не удалось определить размер файла {0}. {1}", fileName, ex.Message));
                }
                else
                    throw;
            }
            // Sync is needed exactly when the checksum check fails.
            return !ChecksumVerifier.VerifyFile(fileName, distribution.Checksum);
        }
    }
}
