/*
 * Holds the plugin files to install and the process names to stop first, and rejects null arrays.
 * UpdateInstaller merges this process list with the product's and passes Plugins to
 * FileSystemUpdater.
 */
using System;

namespace Rallatro.UpdateService.Core
{
    internal class UpdatePluginsInformation
    {
        private string[] processList;
        private UpdateFileInformation[] plugins;

        public string[] ProcessList
        {
            get
            {
                // Each getter returns a new shallow copy, so callers cannot replace or reorder the
                // stored items through it.
                return (string[])this.processList.Clone();
            }
        }

        public UpdateFileInformation[] Plugins
        {
            get
            {
                return (UpdateFileInformation[])this.plugins.Clone();
            }
        }

        public bool HasUpdates
        {
            get
            {
                return this.plugins.Length > 0;
            }
        }

        public UpdatePluginsInformation(string[] processList, UpdateFileInformation[] plugins)
        {
            if (processList == null)
                throw new ArgumentNullException("processList");

            if (plugins == null)
                throw new ArgumentNullException("plugins");

            this.processList = processList;
            this.plugins = plugins;
        }
    }
}
