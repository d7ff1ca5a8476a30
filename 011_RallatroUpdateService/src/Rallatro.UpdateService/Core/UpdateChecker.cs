/*
 * Decides, for an ordered list of update sources, whether the update agent itself must be replaced
 * or whether product files, database scripts, plugins or distribution packages need updating.
 * Check tries the sources in turn. For each source it reads the updater manifest first, and it
 * reads the product manifest only when no self-update is required. The product manifest is checked
 * for path safety and for conflicts between updated and obsolete files before any local comparison
 * is made. The comparison then walks the installed components, collecting files, obsolete entries,
 * database scripts, and the services and processes to stop into shared lists, and turns the
 * manifest changelog into text for the result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.ServiceProcess;
using System.Threading.Tasks;
using System.Xml.Schema;
using Rallatro.Activation;
using Rallatro.Administration;
using Rallatro.UpdateService.Utils;
using Rallatro.UpdateService.Xsd;
using Rallatro.UpdateService.Xsd.Product;
using Rallatro.UpdateService.Xsd.Updater;
using Rallatro.Utils;
using SevenZip;

namespace Rallatro.UpdateService.Core
{
    class UpdateChecker
    {
        #region Поля

        private static readonly NLog.ILogger logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// This is the local installation against which every version, file, component and database
        /// comparison is made. It is set once in the constructor and is never null afterwards.
        /// </summary>
        private InstalledProduct InstalledProduct;
        /// <summary>
        /// Stays null when the constructor got no distribution directory; in that case distribution
        /// packages are never checked and the update information carries a null distribution part.
        /// </summary>
        private DistributionUpdateChecker distributionChecker;

        #endregion

        #region Свойства

        /// <summary>
        /// Plugins are checked only when this flag is true and the server or the "Client" component
        /// is installed. The flag is read during each check, so it must be set before Check is
        /// called.
        /// </summary>
        public bool IsPluginsUpdateEnabled { get; set; }

        #endregion

        #region Конструкторы

        /// <summary>
        /// Создаёт новый экземпляр <see cref="UpdateChecker"/>.
        /// </summary>
        /// <param name="installedProduct"></param>
        /// <param name="distributionDirectory"></param>
        public UpdateChecker(InstalledProduct installedProduct, DistributionDirectory distributionDirectory)
        {
            // A missing product is rejected here because almost every later step dereferences it.
            InstalledProduct = installedProduct ?? throw new ArgumentNullException(nameof(installedProduct));
            if (distributionDirectory != null) { this.distributionChecker = new DistributionUpdateChecker(distributionDirectory); }
        }

        #endregion

        #region Методы

        #region Проверка доступных обновлений

        /// <summary>
        /// Проверяет наличие обновлений в заданном источнике.
        /// </summary>
        /// <param name="sources">Источники обновлений</param>
        /// <returns>Результат проверки</returns>
        public async Task<CheckResult> Check(List<UpdateSource> sources)
        {
            // Sources are tried in list order, and the first one that yields a self-update or a
            // product update wins. An empty list skips the loop and gives CheckResultNoUpdates,
            // and a null list throws on Count.
            for (int i = 0; i < sources.Count; i++)
            {
                var source = sources[i];
                logger.Info($"Проверка обновлений в источнике '{source}'.");
                try
                {
                    // Availability is tested before any manifest is read, so a failure here skips
                    // the manifest downloads for this source.
                    await source.CheckAvailability();
                    var result = await CheckSource(source);
                    // Only these two result codes end the search with a result; any other
                    // successful result leads to the break below.
                    if (result.Code == CheckResultCode.SelfUpdateRequired ||
                        result.Code == CheckResultCode.ProductUpdateAvailable)
                    {
                        return result;
                    }
                }
                catch (SourceUnavailableException exc)
                {
                    // Every handler uses the same rule: a failure on a source that is not last is
                    // logged and the next source is tried, while a failure on the last source
                    // escapes. Example with three sources: failures at i = 0 or 1 continue, and a
                    // failure at i = 2 throws.
                    var hasMoreSources = i < sources.Count - 1;
                    if (hasMoreSources)
                    {
                        logger.Info("Источник недоступен. " + exc.Message);
                        continue;
                    }
                    // The final failure is rewrapped as UpdateException so the caller gets one
                    // exception type with the source named in the message.
                    throw new UpdateException($"Источник обновлений {source} недоступен.\r\n\r\n{exc.Message}");
                }
                catch (InvalidManifestException exc)
                {
                    var hasMoreSources = i < sources.Count - 1;
                    if (hasMoreSources)
                    {
                        logger.Error("Проверка обновлений в источнике завершилась неудачей. Манифест содержит ошибку: " + exc.Message);
                        continue;
                    }
                    throw new UpdateException($"Манифест источника {source} содержит ошибку: {exc.Message}\r\n\r\nОбратитесь к администратору источника.");
                }
                catch (UpdateException exc)
                {
                    // Handlers are matched top to bottom. Keeping the more specific exception
                    // types above UpdateException and Exception is what lets each of them add its
                    // own message.
                    var hasMoreSources = i < sources.Count - 1;
                    if (hasMoreSources)
                    {
                        logger.Error("Проверка обновлений в источнике завершилась неудачей. " + exc.Message);
                        continue;
                    }
                    // On the last source the inner message is embedded between advice lines, which
                    // tell the user to check the source setting and the Internet connection.
                    throw new UpdateException($"Проверка обновлений в источнике {source} завершилась неудачей.\r\n" +
                        $"\r\n" +
                        $"{exc.Message}\r\n" +
                        $"\r\n" +
                        $"Проверьте, что источник обновлений задан правильно и он доступен. Проверьте, активно ли подключение к Интернет.");
                }
                catch (SystemRequirementsNotMetException exc)
                {
                    var hasMoreSources = i < sources.Count - 1;
                    if (hasMoreSources)
                    {
                        logger.Error("Конфигурация компьютера не удовлетворяет системным требованиям в источнике. " + exc.Message);
                        continue;
                    }
                    // The system requirements exception from the last source is rethrown
                    // unchanged, so its own type and message reach the caller.
                    throw;
                }
                catch (Exception exc)
                {
                    var hasMoreSources = i < sources.Count - 1;
                    if (hasMoreSources)
                    {
                        logger.Error("Непредвиденная ошибка при проверке обновлений." + "\r\n" + exc.ToString());
                        continue;
                    }
                    // An unexpected error from the last source is rethrown as is, keeping its
                    // original type and stack trace.
                    throw;
                }
                // Reached only when a source was checked without error and offered nothing. The
                // remaining sources are then not consulted, so a source that answers "no updates"
                // ends the search just as an update would.
                break;
            }

            // Reached after the break, or at once when the list is empty.
            return new CheckResultNoUpdates();
        }

        #endregion

        #region Обновление агента

        /// <summary>
        /// Self-update takes priority. When the agent must be replaced, the product manifest is
        /// never downloaded, because the product check runs only after the self-update check
        /// reports no need.
        /// </summary>
        private async Task<CheckResult> CheckSource(UpdateSource source)
        {
            var selfUpdateCheckResult = await CheckSelfUpdate(source);
            if (selfUpdateCheckResult.Code == CheckResultCode.SelfUpdateRequired) { return selfUpdateCheckResult; }
            return await CheckProductUpdate(source);
        }

        private async Task<CheckResult> CheckProductUpdate(UpdateSource source)
        {
            // Проверяем доступность обновлений продукта.
            var productManifiest = ManifestParser.ParseProductManifest(
                await ReadProductManifestAsync(source, InstalledProduct.ProcessorArchitecture), 
                ManifestParser.ManifestEncoding, InstalledProduct.ProcessorArchitecture);
            // Path and conflict validation runs before the build comparison. A faulty manifest is
            // therefore rejected even when the installed build is newer and no product update
            // would follow.
            CheckProductManifestConsistensy(productManifiest.Product);
            var rallatroVersion = new VersionInfo(productManifiest.Product.Build, productManifiest.Product.Version, productManifiest.Product.Date);
            logger.Info("Версия продукта в источнике: " + rallatroVersion.ToString());
            // A strictly newer local build skips the file and script comparison, and only plugins
            // may still be offered. Equal builds fall through to the full check, so local files
            // that differ from the manifest are still found. Example: installed 120 and manifest
            // 118 takes this branch, while installed 118 and manifest 118 goes on to CheckProduct.
            if (InstalledProduct.Version.Build > productManifiest.Product.Build)
            {
                // Проверка обновлений плагинов.
                if (IsPluginsUpdateEnabled && (InstalledProduct.IsServerInstalled || InstalledProduct.IsComponentInstalled("Client")))
                {
                    var pluginUpdateChecker = new PluginsUpdateChecker(InstalledProduct);
                    var pluginsUpdate = await pluginUpdateChecker.Check(source);
                    if (pluginsUpdate != null && pluginsUpdate.HasUpdates)
                    {
                        // Доступны обновления плагинов.

                        // Проверяем требования к системе.
                        if (productManifiest.SystemRequirements != null)
                            SystemRequirementsTester.Test(productManifiest.SystemRequirements);

                        // A plugin-only update carries empty product lists, no distribution part,
                        // a fixed description in place of the changelog and no warnings, and it
                        // never asks for a backup.
                        var productUpdate = new UpdateProductInformation(
                            new UpdateFileInformation[0],
                            new UpdateScriptInformation[0],
                            new ObsoleteEntry[0],
                            new string[0],
                            new string[0]);
                        var updateInformation = new UpdateInformation(
                            rallatroVersion,
                            productUpdate,
                            pluginsUpdate,
                            null,
                            "Доступны обновления внешних модулей.",
                            string.Empty);
                        return new CheckResultProductUpdateAvailable(source, updateInformation, false);
                    }
                }
                return new CheckResultNoUpdates();
            }
            // CheckProduct is called here only when the installed build is not greater than the
            // manifest build.
            var productUpdate2 = CheckProduct(productManifiest.Product);
            UpdatePluginsInformation pluginsUpdate2 = null;
            if (IsPluginsUpdateEnabled && 
                (InstalledProduct.IsServerInstalled || InstalledProduct.IsComponentInstalled("Client")))
            {
                var pluginsUpdateChecker = new PluginsUpdateChecker(InstalledProduct);
                pluginsUpdate2 = await pluginsUpdateChecker.Check(source);
            }
            UpdateDistributionInformation distributionUpdate = null;
            if (distributionChecker != null)
            {
                distributionUpdate = await distributionChecker.Check(source);
            }
            // Any one of four kinds of change makes an update available. System requirements are
            // tested only after that, so an unmet requirement cannot block a "no updates" result.
            if (productUpdate2.HasFileSystemUpdates ||
                    productUpdate2.HasDataBaseUpdates ||
                    ((pluginsUpdate2 != null && pluginsUpdate2.HasUpdates) || (distributionUpdate != null && distributionUpdate.HasUpdates)))
            {
                // Обновление доступно.

                // Проверяем требования к системе.
                if (productManifiest.SystemRequirements != null)
                    SystemRequirementsTester.Test(productManifiest.SystemRequirements);

                string serializedChangelog = string.Empty;
                string serializedWarningMessages = string.Empty;
                // Warnings are built only when a changelog exists, because they are read from the
                // changelog entries.
                if (productManifiest.Product.Changelog != null)
                {
                    serializedChangelog = ConvertChangelogToText(productManifiest.Product);
                    serializedWarningMessages = SerializeWarningMessages(productManifiest.Product);
                }

                // The backup flag is true only when database scripts are pending and at least one
                // installed database has the Demand backup mode. A null database list gives false.
                bool forBackup = InstalledProduct.DataBases != null && 
                    InstalledProduct.DataBases.Any((x) => x.BackupMode == DataBaseBackupMode.Demand)
                    && productUpdate2.HasDataBaseUpdates;
                var updateInformation = new UpdateInformation(
                    rallatroVersion,
                    productUpdate2,
                    pluginsUpdate2,
                    distributionUpdate,
                    serializedChangelog,
                    serializedWarningMessages);
                var result = new CheckResultProductUpdateAvailable(source, updateInformation, forBackup);
                return result;
            }
            return new CheckResultNoUpdates();
        }

        /// <summary>
        /// Tries the 7-Zip packed manifest first and falls back to the plain XML file. The fallback
        /// is taken only when reading or extracting throws UpdateException; any other exception
        /// propagates, and the plain file is returned without any unpacking.
        /// </summary>
        private async Task<byte[]> ReadProductManifestAsync(UpdateSource source, ProcessorArchitectureType processorArchitecture)
        {
            try
            {
                using (var zipped = new MemoryStream(await source.ReadFile(processorArchitecture, "Rallatro-ProductManifest.xml.7zip")))
                {
                    zipped.Seek(0, SeekOrigin.Begin);
                    using (var unpackedStream = new MemoryStream())
                    {
                        SevenZipFileCoder.ExtractFile(zipped, unpackedStream);
                        // The extracted bytes are copied out before both streams are disposed.
                        return unpackedStream.ToArray();
                    }
                }
            }
            catch (UpdateException exc)
            {
                logger.Debug($"Не удалось считать сжатый манифест. {exc.JoinMessages(" ")}.");
                try
                {
                    return await source.ReadFile(processorArchitecture, "Rallatro-ProductManifest.xml");
                }
                catch (UpdateException exc2)
                {
                    // When both forms fail, only the second error's message is reported, together
                    // with the architecture that was requested.
                    throw new UpdateException($"Не удалось загрузить манифест обновления продукта для архитектуры {processorArchitecture}. {exc2.Message}");
                }
            }
        }

        /// <summary>
        /// Reads and parses the updater manifest for the installed architecture. If an update is
        /// required, it tests the updater's own system requirements and builds the download entry,
        /// which may throw InvalidManifestException for bad distribution data.
        /// </summary>
        private async Task<CheckResult> CheckSelfUpdate(UpdateSource source)
        {
            byte[] manifest;
            try
            {
                manifest = await source.ReadFile(InstalledProduct.ProcessorArchitecture, "Rallatro-UpdaterManifest.xml");
            }
            catch (UpdateException exc)
            {
                // A download failure is rewrapped as UpdateException, which Check treats as "try
                // the next source".
                throw new UpdateException("Не удалось загрузить манифест самообновления. " + exc.Message);
            }
            Xsd.Updater.UpdaterManifest updaterManifiest = ManifestParser.ParseUpdaterManifest(manifest, ManifestParser.ManifestEncoding, InstalledProduct.ProcessorArchitecture);

            logger.Info("Версия службы обновления в источнике: " + updaterManifiest.Updater.VersionString);
            if (IsSelfUpdateRequired(updaterManifiest.Updater))
            {
                if (updaterManifiest.SystemRequirements != null)
                    SystemRequirementsTester.Test(updaterManifiest.SystemRequirements);

                var update = UpdateChecker.CreateUpdateDistributionEntry(updaterManifiest.Updater.Distribution, InstalledProduct.ProcessorArchitecture);
                return new CheckResultSelfUpdateRequired(
                    source,
                    updaterManifiest.Updater.Version,
                    updaterManifiest.Updater.Signature,
                    update);
            }
            logger.Info("Самообновление не требуется.");
            return new CheckResultNoUpdates();
        }

        /// <summary>
        /// Compares both local update components against the manifest version. A missing updater or
        /// version is an argument error rather than a manifest error.
        /// </summary>
        private bool IsSelfUpdateRequired(Xsd.Updater.Updater updater)
        {
            if (updater == null)
                throw new ArgumentNullException(nameof(updater));
            if (updater.Version == null)
                throw new ArgumentNullException($"{nameof(updater)}.{nameof(updater.Version)}");
            // An update is needed when the service is older, or when the agent is missing or
            // older. Example: service 2.1, agent 2.0 and manifest 2.1 give true because of the
            // agent; service 2.1, agent 2.1 and manifest 2.1 give false.
            return (InstalledProduct.UpdateServiceVersion < updater.Version ||
                (InstalledProduct.UpdateAgentVersion == null || InstalledProduct.UpdateAgentVersion < updater.Version));
        }

        #endregion

        #region Обновление продукта

        /// <summary>
        /// Builds the product part of the update from the components that are installed locally.
        /// All components append into the same five lists, so a service named by several components
        /// is listed once.
        /// </summary>
        private UpdateProductInformation CheckProduct(Rallatro.UpdateService.Xsd.Product.Product product)
        {
            var fileList = new List<UpdateFileInformation>();
            var scriptList = new List<UpdateScriptInformation>();
            var obsoleteList = new List<ObsoleteEntry>();
            var serviceList = new List<string>();
            var processList = new List<string>();

            // Returns empty lists when the installed build is newer. CheckProductUpdate handles
            // that case before calling this method.
            if (InstalledProduct.Version.Build <= product.Build)
            {
                // Новая версия продукта.
                if (product.Components == null) { throw new InvalidManifestException("В манифесте отсутствуют компоненты."); }
                foreach (Xsd.Product.Component component in product.Components)
                {
                    if (InstalledProduct.IsComponentInstalled(component.Name))
                    {
                        CheckComponent(component, fileList, scriptList, obsoleteList, serviceList, processList);
                    }
                }
            }

            return new UpdateProductInformation(
                fileList.ToArray(), 
                scriptList.ToArray(),
                obsoleteList.ToArray(),
                serviceList.ToArray(),
                processList.ToArray());
        }

        /// <summary>
        /// Joins the release notes of the entries the update will bring, in manifest order, with a
        /// blank line between blocks. Entries without notes are skipped.
        /// </summary>
        private string ConvertChangelogToText(Xsd.Product.Product product)
        {
            var builder = new StringBuilder();
            if(product.Changelog != null && product.Changelog.Entries != null)
            {
                foreach(var entry in product.Changelog.Entries)
                {
                    // Entries newer than the installed build are always included. An entry for the
                    // installed build itself is included only when the manifest is for that same
                    // build. Example: installed 100 and manifest 102 include entries 101 and 102
                    // but not 100, while installed 100 and manifest 100 include entry 100.
                    if(entry.Build > InstalledProduct.Version.Build || // История изменений после новой версии
                        (entry.Build == InstalledProduct.Version.Build && product.Build == InstalledProduct.Version.Build)) // История изменений после предыдущей версии
                    {
                        if(entry.ReleaseNotes != null)
                        {
                            if(builder.Length != 0)
                            {
                                builder.AppendLine();
                            }
                            builder.AppendLine($"Версия {entry.Version} (сборка {entry.Build}) от {entry.Date}");
                            builder.AppendLine(entry.ReleaseNotes);
                        }
                    }
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Builds a '|'-separated list of warnings, each in the form "version
        /// (build)&amp;message&amp;link". The warnings are filtered to newer builds, to installed
        /// components and to license types present in local databases.
        /// </summary>
        private string SerializeWarningMessages(Xsd.Product.Product product)
        {
            var builder = new StringBuilder();
            if (product.Changelog != null && product.Changelog.Entries != null)
            {
                // Sorting by build puts older warnings first, whereas the changelog text keeps the
                // order the manifest gives.
                foreach (var entry in product.Changelog.Entries.OrderBy(e => e.Build))
                {
                    if (entry.Build > InstalledProduct.Version.Build && !string.IsNullOrWhiteSpace(entry.WarningMessage))
                    {
                        // Сообщение о предупреждении должно быть актуально только для версий, которые будут обновлены.

                        if (!string.IsNullOrEmpty(entry.WarningComponent))
                        {
                            // Сообщение о предупреждении выводится только в том случае, если компонент установлен.
                            if (!InstalledProduct.IsComponentInstalled(entry.WarningComponent))
                            {
                                continue;
                            }
                        }

                        // Сообщение о предупреждении должно быть актуально только для определенного типа лицензии. 
                        // Если тип лицензии задан, но нет баз данных с таким типом лицензии, то предупреждение пропускается.
                        if (!string.IsNullOrEmpty(entry.WarningLicenseType))
                        {
                            var licenseType = RallatroLicenseType.None;
                            // The license type is matched by name, ignoring case. A name that does
                            // not parse is a manifest error rather than a silent skip.
                            if (Enum.TryParse(entry.WarningLicenseType, true, out licenseType))
                            {
                                // A warning tied to a license type is kept only if at least one
                                // local database has license information of that exact type.
                                if (!InstalledProduct.DataBases.Any((DataBaseInformation x) =>
                                {
                                    LicenseInformation licInfo = x.LicenseInfo;
                                    return licInfo != null && licInfo.LicenseType == licenseType;
                                }))
                                {
                                    // такого вида БД нет. Отменяем проверку.
                                    continue;
                                }
                            }
                            else
                            {
                                throw new InvalidManifestException($"Тип лицензии для предупреждения задан неверно (\"{entry.WarningLicenseType}\").");
                            }
                        }



                        // Example: warnings for builds 101 and 102 give "1.1 (101)&A&L1|1.2
                        // (102)&B&". A null help link formats as empty text.
                        if (builder.Length != 0)
                        {
                            builder.Append('|');
                        }
                        builder.AppendFormat("{0} ({1})&{2}&{3}",
                            entry.Version,
                            entry.Build,
                            entry.WarningMessage,
                            entry.WarningHelpLink);
                    }
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Adds one component's updates to the shared lists. It marks the component as changed so
        /// that its services and processes are recorded as well.
        /// </summary>
        private void CheckComponent(Xsd.Product.Component component,
            List<UpdateFileInformation> fileList,
            List<UpdateScriptInformation> scriptList,
            List<ObsoleteEntry> obsoleteList,
            List<string> serviceList,
            List<string> processList)
        {
            bool found = false;
            if (component.FileSystem != null)
            {
                if (component.FileSystem.Files != null)
                {
                    // CheckFiles is a lazy iterator, so the validation and the local file probing
                    // run here, while AddRange enumerates it.
                    var files = CheckFiles(component.FileSystem.Files);
                    fileList.AddRange(files);
                    // The count tested is that of the shared list, which also holds files added
                    // for components processed earlier.
                    if (fileList.Count != 0)
                    {
                        found = true;
                    }
                }

                // Obsolete entries are examined only when the component also lists files, because
                // pattern matching excludes the files named in the manifest.
                if (component.FileSystem.ObsoleteList != null && component.FileSystem.Files != null)
                {
                    var obsolete = CheckObsoleteEntries(component.FileSystem.ObsoleteList, component.FileSystem.Files);
                    obsoleteList.AddRange(obsolete);
                    if (obsoleteList.Count != 0)
                    {
                        found = true;
                    }
                }
            }

            // Database scripts are considered only on a server installation.
            if (component.DataBase != null && InstalledProduct.IsServerInstalled)
            {
                var scripts = CheckDataBase(component.DataBase);
                scriptList.AddRange(scripts);
                if (scriptList.Count != 0)
                {
                    found = true;
                }
            }

            // Services and processes are collected only when something was found. They are matched
            // ignoring case, so "AppSvc" and "appsvc" are listed once.
            if (found)
            {
                if (component.Applications != null)
                {
                    if (component.Applications.Services != null)
                    {
                        foreach (string serviceName in component.Applications.Services)
                        {
                            if (!serviceList.Contains(serviceName, StringComparer.OrdinalIgnoreCase))
                            {
                                serviceList.Add(serviceName);
                            }
                        }
                    }

                    if (component.Applications.Processes != null)
                    {
                        foreach (string processName in component.Applications.Processes)
                        {
                            if (!processList.Contains(processName, StringComparer.OrdinalIgnoreCase))
                            {
                                processList.Add(processName);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Validates each manifest file before comparing it. A missing name or missing distribution
        /// information aborts the whole check with InvalidManifestException.
        /// </summary>
        private IEnumerable<UpdateFileInformation> CheckFiles(IEnumerable<Xsd.Product.File> fileList)
        {
            foreach (Xsd.Product.File file in fileList)
            {
                if (string.IsNullOrWhiteSpace(file.Name)) { throw new InvalidManifestException("Имя файла должно быть задано."); }
                if (file.Distribution == null) { throw new InvalidManifestException("Для файла должна быть задана информация о распространении."); }
                if (IsFileUpdateRequired(file))
                {
                    logger.Info($"+ Файл {file.Name} нуждается в обновлении.");
                    // The distribution entry is validated here as well, so a bad checksum or type
                    // in an outdated file fails the check.
                    yield return new UpdateFileInformation(file.Name, file.LastWriteTime, 
                        UpdateChecker.CreateUpdateDistributionEntry(file.Distribution, InstalledProduct.ProcessorArchitecture))
                        {
                            Run = file.Run,
                            RunArgs = file.RunArgs,
                        };
                }
            }
        }

        /// <summary>
        /// Tests run in a fixed order. The condition is parsed first, so an invalid condition fails
        /// even for a missing file. A missing local file always needs an update, and NotExists
        /// stops at existence. NewerVersionOrSizeDifferent then checks size, then version, then
        /// content checksum.
        /// </summary>
        private bool IsFileUpdateRequired(Xsd.Product.File file)
        {
            if (string.IsNullOrEmpty(file.Name))
            {
                throw new InvalidManifestException($"Имя файла не задано.");
            }

            FileUpdateCondition condition = ParseUpdateCondition(file);

            if (!InstalledProduct.IsFileExists(file.Name))
            {
                return true;
            }

            if (condition == FileUpdateCondition.NotExists)
            {
                return false;
            }

            if (condition == FileUpdateCondition.NewerVersionOrSizeDifferent)
            {
                try
                {
                    // A size difference decides at once, without reading file contents. An
                    // IOException while reading the size becomes an UpdateException.
                    if (file.Size != InstalledProduct.GetFileSize(file.Name)) { return true; }
                }
                catch (IOException exc)
                {
                    throw new UpdateException($"Не удалось определить размер локального файла {file.Name}. " + exc.Message);
                }

                if (IsFileVersionDifferent(file.Name, file.Version))
                    return true;

                // Reached only when the size matches and the versions do not prove a difference.
                string path = InstalledProduct.MapPath(file.Name);
                byte[] localContentHash;
                try
                {
                    if (file.Checksum == null)
                    {
                        throw new InvalidManifestException("Не задана контрольная сумма файла.");
                    }
                    // The bare catch turns any failure here, including the missing checksum above,
                    // into a single "checksum set incorrectly" error.
                    localContentHash = ParseChecksum(file.Checksum);
                }
                catch
                {
                    throw new InvalidManifestException($"Контрольная сумма файла {file.Name} задана неверно.");
                }
                // The file is updated when its contents do not match the checksum parsed from the
                // manifest.
                return !ChecksumVerifier.VerifyFile(path, localContentHash);
            }

            // Any other enum value, for example one produced by a numeric condition string, is
            // rejected here.
            throw new InvalidManifestException($"Неизвестное условие обновления файла {condition.ToString()}");
        }

        private static FileUpdateCondition ParseUpdateCondition(Xsd.Product.File file)
        {
            if (file.Condition == null) { throw new InvalidManifestException($"Не задано условие обновления файла {file.Name}."); }

            try
            {
                // Enum.Parse here is case-sensitive, so the condition must match a member name
                // exactly. It also accepts numeric strings.
                return (FileUpdateCondition)Enum.Parse(typeof(FileUpdateCondition), file.Condition);
            }
            catch
            {
                throw new InvalidManifestException($"Условие обновления файла {file.Name} задано неверно.");
            }
        }

        private bool IsFileVersionDifferent(string fileName, string fileVersion)
        {
            if (string.IsNullOrEmpty(fileVersion) || !Version.TryParse(fileVersion, out var remoteVersion)) { return false; }

            // В локальном файле включать информацию о версии не обязательно, так как наличие файла уже проверено.
            var localFileInfo = FileVersionInfo.GetVersionInfo(InstalledProduct.MapPath(fileName));
            if (string.IsNullOrEmpty(localFileInfo.FileVersion) || !Version.TryParse(localFileInfo.FileVersion, out var localVersion)) { return false; }

            return remoteVersion != localVersion;
        }

        /// <summary>
        /// Turns manifest obsolete entries into the items that actually exist locally. Unknown
        /// types come back null and are skipped, and a pattern may yield several files.
        /// </summary>
        private IEnumerable<ObsoleteEntry> CheckObsoleteEntries(
            Xsd.Product.Obsolete[] obsoleteList, Xsd.Product.File[] mainfestFiles)
        {
            foreach (Xsd.Product.Obsolete obsolete in obsoleteList)
            {
                var obsoleteEntry = CreateObsoleteEntry(obsolete);
                if (obsoleteEntry == null) { continue; }
                if (obsoleteEntry.Type == ObsoleteEntryType.File)
                {
                    if (InstalledProduct.IsFileExists(obsolete.Path))
                    {
                        logger.Info($"+ Найден устаревший файл {obsoleteEntry.CastTo<ObsoleteFile>().Path}. Необходимо выполнить удаление этого файла.");
                        yield return obsoleteEntry;
                    }
                }
                else if (obsoleteEntry.Type == ObsoleteEntryType.Directory)
                {
                    if (InstalledProduct.IsDirectoryExists(obsolete.Path))
                    {
                        logger.Info($"+ Найдена устаревшая папка {obsoleteEntry.CastTo<ObsoleteFile>().Path}. Необходимо выполнить удаление этой папки.");
                        yield return obsoleteEntry;
                    }
                }
                else if (obsoleteEntry.Type == ObsoleteEntryType.Pattern)
                {
                    var pattern = (ObsoletePattern)obsoleteEntry;
                    var existingFiles = GetExistingObsoleteFiles(pattern, mainfestFiles);
                    foreach(var file in existingFiles)
                    {
                        logger.Info($"+ Найден устаревший файл {file.Path} по маске {pattern.Pattern}. Необходимо выполнить удаление этого файла.");
                        yield return file;
                    }
                }
            }
        }
        
        /// <summary>
        /// Expands a pattern such as "bin\*.old": the directory part is mapped under the product
        /// root, and the file part is used as a wildcard in that directory only, without
        /// subfolders. Files named in the manifest, and the one relative path given in Except, are
        /// kept.
        /// </summary>
        private IList<ObsoleteFile> GetExistingObsoleteFiles(ObsoletePattern pattern, Xsd.Product.File[] manifestFiles)
        {
            var resultList = new List<ObsoleteFile>();

            var searchDirectory = Path.GetDirectoryName(InstalledProduct.MapPath(pattern.Pattern));
            if (Directory.Exists(searchDirectory))
            {
                var filesInDirectory = Directory.GetFiles(searchDirectory, Path.GetFileName(pattern.Pattern));
                foreach(var file in filesInDirectory)
                {
                    if(!IsFileInManifest(file, manifestFiles))
                    {
                        // Turns the full path into a path relative to the product root. Example:
                        // root "C:\P" and file "C:\P\bin\x.old" give "bin\x.old".
                        var relativePath = file.Substring(InstalledProduct.RootDirectory.Length + 1); // Убираем первую \
                        if (string.IsNullOrEmpty(pattern.Except) || string.Compare(relativePath, pattern.Except, true) != 0)
                        {
                            resultList.Add(new ObsoleteFile(relativePath));
                        }
                    }
                }
            }
            return resultList;
        }

        /// <summary>
        /// Compares full paths ignoring case. It is given only the files of the component that owns
        /// the pattern.
        /// </summary>
        private bool IsFileInManifest(string fileName, Xsd.Product.File[] manifestFiles)
        {
            foreach(var manifestFile in manifestFiles)
            {
                var mappedPath = InstalledProduct.MapPath(manifestFile.Name);
                if(string.Compare(fileName, mappedPath, true) == 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Validates each script and collects those that need to run. A build number must be
        /// positive and must differ from the builds already added to the result.
        /// </summary>
        private IEnumerable<UpdateScriptInformation> CheckDataBase(Xsd.Product.DataBase dataBase)
        {
            var result = new List<UpdateScriptInformation>();

            if (dataBase.Scripts != null)
            {
                foreach (Xsd.Product.Script script in dataBase.Scripts)
                {
                    // проверяем корректность данных
                    if (script.Build <= 0)
                    {
                        throw new InvalidManifestException("Номер сборки скрипта изменений базы данных должен быть положительным числом.");
                    }

                    // The duplicate test looks only at scripts already placed in the result, that
                    // is, at those found to need execution.
                    foreach (var scriptInfo in result)
                    {
                        if (scriptInfo.Build == script.Build)
                        {
                            throw new InvalidManifestException("Номер сборки скрипта изменений базы данных должен быть уникальным.");
                        }
                    }

                    if (script.Distribution == null)
                    {
                        throw new InvalidManifestException("Для скрипта изменений базы данных должна быть задана информация о распространении.");
                    }

                    if (IsScriptExecutionRequired(script))
                    {
                        logger.Info($"+ Необходимо выполнить скрипт изменений базы данных сборки {script.Build}.");
                        var remoteUpdate = new UpdateScriptInformation(script.Build, 
                            UpdateChecker.CreateUpdateDistributionEntry(script.Distribution, InstalledProduct.ProcessorArchitecture));
                        result.Add(remoteUpdate);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// A script is needed when the oldest local database is below its build. Example: databases
        /// at builds 90 and 110 with script 100 give min 90, so the script is needed.
        /// </summary>
        private bool IsScriptExecutionRequired(Xsd.Product.Script script)
        {
            var min = InstalledProduct.DataBases.Min((DataBaseInformation x) => x.Version.Build);

            // Скрипт нужно применить, если есть база данных, версия которой ниже, чем версия скрипта.
            return min < script.Build;
        }

        /// <summary>
        /// Maps the type text, ignoring case, to an entry class. An empty path is a manifest error,
        /// while an unrecognised type returns null so that callers skip it.
        /// </summary>
        private static ObsoleteEntry CreateObsoleteEntry(Xsd.Product.Obsolete obsolete)
        {
            if (string.IsNullOrWhiteSpace(obsolete.Path)) { throw new InvalidManifestException("Путь к устаревшему элементу должен быть задан."); }
            if (string.Compare(obsolete.Type, "file", true) == 0)
            {
                return new ObsoleteFile(obsolete.Path);
            }
            if(string.Compare(obsolete.Type, "directory", true) == 0)
            {
                return new ObsoleteDirectory(obsolete.Path);
            }
            if(string.Compare(obsolete.Type, "pattern", true) == 0)
            {
                return new ObsoletePattern(obsolete.Path, obsolete.Except);
            }
            return null;
        }

        /// <summary>
        /// Validates a manifest distribution block in order: location, size, checksum, then type. A
        /// size of zero is allowed. The type name is parsed case-sensitively, and every failure is
        /// reported as InvalidManifestException naming the location.
        /// </summary>
        internal static UpdateDistributionEntry CreateUpdateDistributionEntry(Xsd.Distribution distribution, ProcessorArchitectureType processorArchitecture)
        {
            if (distribution.Location == null || distribution.Location.Trim().Length == 0) { throw new InvalidManifestException("Расположение файла должно быть задано."); }

            if (distribution.Size < 0) { throw new InvalidManifestException("Размер файла должен быть положительным числом."); }

            if (distribution.Checksum == null) { throw new InvalidManifestException($"Не задана контрольная сумма файла {distribution.Location}."); }

            byte[] checksum;
            try
            {
                checksum = ParseChecksum(distribution.Checksum);
            }
            catch
            {
                throw new InvalidManifestException($"Контрольная сумма файла {distribution.Location} задана неверно.");
            }

            if (distribution.Type == null) { throw new InvalidManifestException($"Не задан тип дистрибутива для файла {distribution.Location}."); }

            UpdateDistributionType distributionType;
            try
            {
                distributionType = (UpdateDistributionType)Enum.Parse(typeof(UpdateDistributionType), distribution.Type);
            }
            catch
            {
                throw new InvalidManifestException($"Тип дистрибутива файла {distribution.Location} задан неверно.");
            }

            return new UpdateDistributionEntry(processorArchitecture, distribution.Location, distributionType, distribution.Size, checksum);
        }
        #endregion

        #region Проверка манифеста

        /// <summary>
        /// Path checks run before conflict checks. Both run over every component, not only the
        /// installed ones.
        /// </summary>
        private void CheckProductManifestConsistensy(Xsd.Product.Product product)
        {
            CheckFilesPath(product);
            CheckForObsoleteUpdateFileConflicts(product);
        }

        /// <summary>
        /// Rejects paths that could reach outside the product folder or that cannot form a file
        /// path. Besides the system's invalid characters, '?', '*' and '/' are refused, so
        /// manifests must use backslashes.
        /// </summary>
        private void CheckRelativePath(string path)
        {
            char[] invalidChars = { '?', '*', '/' };
            if (path.IndexOfAny(Path.GetInvalidPathChars().Concat(invalidChars).ToArray()) != -1)
            {
                throw new InvalidManifestException($"Путь к файлу или папке '{path}' содержит недопустимые символы.");
            }

            if (Path.IsPathRooted(path))
            {
                throw new InvalidManifestException($"Путь к файлу или папке '{path}' задан неверно. Путь должен быть относительным.");
            }

            // A segment fails when it contains ".." and consists only of dots and spaces. Example:
            // "a\..\b" and "a\.. \b" fail, while "a..b" passes.
            if (path.Split('\\').Any(segment => segment.Contains("..") && segment.TrimEnd(' ', '.').Length == 0))
            {
                throw new InvalidManifestException($"Путь к файлу или папке '{path}' задан неверно. Путь не должен выходить за пределы папки продукта.");
            }

            try
            {
                // Constructing FileInfo catches other malformed forms. Only the three path-format
                // exceptions are rewrapped, and anything else propagates unchanged.
                new FileInfo(path);
            }
            catch (Exception exc)
            {
                if(exc is ArgumentException || exc is PathTooLongException || exc is NotSupportedException)
                {
                    throw new InvalidManifestException($"Путь к файлу или папке '{path}' задан неверно. {exc.Message}");
                }
                throw;
            }
        }

        /// <summary>
        /// Validates the paths of obsolete entries and files. Names that are null are left for
        /// CheckFiles to reject later.
        /// </summary>
        private void CheckFilesPath(Xsd.Product.Product product)
        {
            foreach(var component in product.Components)
            {
                if (component.FileSystem != null)
                {
                    if (component.FileSystem.ObsoleteList != null)
                    {
                        foreach (var obsolete in component.FileSystem.ObsoleteList)
                        {
                            if (string.Compare(obsolete.Type, "file", true) == 0 || string.Compare(obsolete.Type, "directory", true) == 0)
                            {
                                CheckRelativePath(obsolete.Path);
                            }
                            else if (string.Compare(obsolete.Type, "pattern", true) == 0 && !string.IsNullOrWhiteSpace(obsolete.Path))
                            {
                                // A pattern's file part contains wildcards, so only its directory
                                // part is checked. A rooted pattern is passed whole so that
                                // CheckRelativePath rejects it.
                                var patternDirectory = Path.GetDirectoryName(obsolete.Path);
                                if (Path.IsPathRooted(obsolete.Path))
                                {
                                    CheckRelativePath(obsolete.Path);
                                }
                                if (!string.IsNullOrEmpty(patternDirectory))
                                {
                                    CheckRelativePath(patternDirectory);
                                }
                            }
                        }
                    }

                    if (component.FileSystem.Files != null)
                    {
                        foreach (var file in component.FileSystem.Files)
                        {
                            if (file.Name != null)
                            {
                                CheckRelativePath(file.Name);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rejects manifests where a file to be updated would also be deleted, checking across all
        /// components. File entries must match by exact path, and directory entries must be a
        /// prefix. Pattern entries are not checked here, because pattern expansion skips manifest
        /// files instead.
        /// </summary>
        private void CheckForObsoleteUpdateFileConflicts(Xsd.Product.Product product)
        {
            if (product == null) { throw new ArgumentNullException(nameof(product)); }
            if (product.Components == null) { throw new ArgumentNullException(nameof(product) + "." + nameof(product.Components)); }
            var allObsoletes = new List<Xsd.Product.Obsolete>();
            foreach (var component in product.Components)
            {
                if (component.FileSystem != null && component.FileSystem.ObsoleteList != null)
                {
                    allObsoletes.AddRange(component.FileSystem.ObsoleteList);
                }
            }

            foreach (var component in product.Components)
            {
                if (component.FileSystem != null && component.FileSystem.Files != null)
                {
                    foreach (var file in component.FileSystem.Files)
                    {
                        foreach (var obsolete in allObsoletes)
                        {
                            if (string.Compare(obsolete.Type, "file", true) == 0)
                            {
                                if (string.Compare(file.Name, obsolete.Path, StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    throw new InvalidManifestException($"Обновляемый файл {file.Name} помечен как устаревший.");
                                }
                            }
                            else if (string.Compare(obsolete.Type, "directory", true) == 0)
                            {
                                var obsoletePath = obsolete.Path;
                                if (obsoletePath[obsoletePath.Length - 1] != '\\')
                                {
                                    // Example: the obsolete folder "bin" becomes "bin\", so
                                    // "bin\a.dll" conflicts while "binary\a.dll" does not.
                                    obsoletePath += '\\'; // Добавляем \, чтобы не ловились файлы в папках с таким же префиксом.
                                }
                                if (file.Name != null 
                                    && file.Name.StartsWith(obsoletePath, StringComparison.OrdinalIgnoreCase))
                                {
                                    throw new InvalidManifestException($"Обновляемый файл {file.Name} содержится в устаревшей папке {obsolete.Path}.");
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Вспомогательные методы

        /// <summary>
        /// Decodes hexadecimal text, two characters per byte, in either case. Example: "0aFF" gives
        /// { 0x0A, 0xFF }, and an odd length or a non-hex pair throws.
        /// </summary>
        private static byte[] ParseChecksum(string checksum)
        {
            if (checksum == null) { throw new ArgumentNullException(nameof(checksum)); }
            if (checksum.Length % 2 != 0) { throw new ArgumentException("Число символов должно быть четным."); }
            byte[] buffer = new byte[checksum.Length / 2];
            for (int i = 0; i < buffer.Length; i++)
            {
                string byteStr = checksum.Substring(i * 2, 2);
                buffer[i] = byte.Parse(byteStr, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            }
            return buffer;
        }

        #endregion

        #endregion
    }
}
