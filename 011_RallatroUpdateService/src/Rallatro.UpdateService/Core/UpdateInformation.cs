/*
 * Bundles one available update: version, product, plugin and distribution parts, changelog and
 * warnings. On construction it also builds the single DownloadList to fetch. Version, product,
 * changelog and warnings must be non-null; the plugin and distribution parts may be null and are
 * then skipped. Entries from all parts are merged so each architecture-and-location pair is
 * downloaded once. If two entries claim the same pair with different content, construction fails
 * with UpdateException.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rallatro.UpdateService.Core
{
    internal class UpdateInformation
    {
        public VersionInfo Version { get; private set; }

        public UpdateProductInformation ProductUpdate { get; private set; }

        public UpdatePluginsInformation PluginsUpdate { get; private set; }

        public UpdateDistributionInformation DistributonUpdate { get; private set; }

        public string Changelog { get; private set; }

        public string WarningMessages { get; private set; }

        /// <summary>
        /// Built in the constructor from the other parts, not passed in.
        /// </summary>
        public DownloadList DownloadList { get; private set; }

        public UpdateInformation(
            VersionInfo versionInfo, 
            UpdateProductInformation productUpdate, 
            UpdatePluginsInformation pluginsUpdate,
            UpdateDistributionInformation distributionUpdate, 
            string changelog,
            string warningMessages)
        {
            if (versionInfo == null)
                throw new ArgumentNullException("versionInfo");

            if (productUpdate == null)
                throw new ArgumentNullException("productUpdate");

            if (changelog == null)
                throw new ArgumentNullException("changelog");

            if (warningMessages == null)
                throw new ArgumentNullException("warningMessages");

            this.Version = versionInfo;
            this.ProductUpdate = productUpdate;
            this.PluginsUpdate = pluginsUpdate;
            this.DistributonUpdate = distributionUpdate;
            this.Changelog = changelog;
            this.WarningMessages = warningMessages;

            // Because the list is built here, a manifest with conflicting entries never produces a
            // usable instance.
            try
            {
                this.DownloadList = CreateDownloadList();
            }
            catch (InvalidManifestException ex)
            {
                throw new UpdateException("Ошибка при создании списка файлов для загрузки. " + ex.Message);                
            }
        }

        /// <summary>
        /// Order is product files, then scripts, then plugins, then distribution files. The first
        /// occurrence of a pair keeps its position.
        /// </summary>
        private DownloadList CreateDownloadList()
        {
            var distributions = new List<UpdateDistributionEntry>();

            // Add files
            foreach(UpdateFileInformation file in this.ProductUpdate.FileList)
            {
                if (!IsListContainsFile(file.Distribution, distributions))
                distributions.Add(file.Distribution);
            }

            foreach(UpdateScriptInformation script in this.ProductUpdate.ScriptList)
            {
                if (!IsListContainsFile(script.Distribution, distributions))
                distributions.Add(script.Distribution);
            }

            // Add plugins
            if (this.PluginsUpdate != null)
            {
                foreach(UpdateFileInformation plugin in this.PluginsUpdate.Plugins)
                {
                    if (!IsListContainsFile(plugin.Distribution, distributions))
                    distributions.Add(plugin.Distribution);
                }
            }

            // Add distribution files
            if (this.DistributonUpdate != null)
            {
                foreach(UpdateDistributionEntry dist in this.DistributonUpdate.Files)
                {
                    if (!IsListContainsFile(dist, distributions))
                    distributions.Add(dist);
                }
            }


            return new DownloadList(distributions.ToArray());
        }

        /// <summary>
        /// Linear scan, so merging n entries takes up to n² comparisons in total.
        /// </summary>
        private bool IsListContainsFile(UpdateDistributionEntry distribution, List<UpdateDistributionEntry> list)
        {
            foreach (var item in list)
                if (item.ProcessorArchitecture == distribution.ProcessorArchitecture && string.Compare(item.Location, distribution.Location, true) == 0)
                {
                    // The same key with equal type, size and checksum bytes is a plain duplicate
                    // and returns true. Any difference throws, and the constructor turns that into
                    // UpdateException.
                    if (item.Type != distribution.Type || item.Size != distribution.Size || !item.Checksum.SequenceEqual(distribution.Checksum))
                    {
                        throw new InvalidManifestException(string.Format("Имена файлов должны быть уникальными ({0}).", distribution.Location));
                    }

                    return true;
                }

            return false;
        }
    }
}
