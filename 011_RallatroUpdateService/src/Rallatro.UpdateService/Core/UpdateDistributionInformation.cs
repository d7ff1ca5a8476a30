/*
 * Wraps the arrays of distribution files and obsolete file names for a distribution-folder update.
 * It rejects null arrays and hands out copies.
 */
using System;

namespace Rallatro.UpdateService.Core
{
    internal class UpdateDistributionInformation
    {
        private UpdateDistributionEntry[] files;
        private string[] obsoleteFiles;


        public UpdateDistributionEntry[] Files
        {
            get
            {
                // Clone makes a shallow copy. Callers can replace or reorder slots without
                // touching the stored array, but the entry objects themselves are shared.
                return (UpdateDistributionEntry[])this.files.Clone();
            }
        }

        public string[] ObsoleteFiles
        {
            get
            {
                return (string[])this.obsoleteFiles.Clone();
            }
        }

        public bool HasUpdates
        {
            get
            {
                return this.files.Length > 0;
            }
        }

        public UpdateDistributionInformation(UpdateDistributionEntry[] files, string[] obsoleteFiles)
        {
            if (files == null)
                throw new ArgumentNullException("files");

            if (obsoleteFiles == null)
                throw new ArgumentNullException("obsoleteFiles");

            this.files = files;
            this.obsoleteFiles = obsoleteFiles;
        }
    }
}
