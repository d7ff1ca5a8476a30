/*
 * Holds the product part of an update: files to install, database scripts, obsolete entries, and
 * the services and processes to stop. After null checks the arrays are wrapped read-only. The two
 * Has properties let UpdateInstaller skip the database and file-system steps when they have
 * nothing to do.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Rallatro.UpdateService.Core
{
    internal class UpdateProductInformation
    {
        public ReadOnlyCollection<UpdateFileInformation> FileList { get; private set; }

        public ReadOnlyCollection<UpdateScriptInformation> ScriptList { get; private set; }

        public ReadOnlyCollection<ObsoleteEntry> ObsoleteList { get; private set; }

        public ReadOnlyCollection<string> ServiceList { get; private set; }

        public ReadOnlyCollection<string> ProcessList { get; private set; }

        public bool HasDataBaseUpdates
        {
            get
            {
                return this.ScriptList.Count > 0;
            }
        }

        public bool HasFileSystemUpdates
        {
            get
            {
                // Obsolete entries of other types do not count. With no files and only non-file
                // obsolete entries this is false, and the file-system step is skipped.
                return this.FileList.Count > 0 || this.ObsoleteList.Any(x => x.Type == ObsoleteEntryType.File);
            }
        }

        public UpdateProductInformation(UpdateFileInformation[] fileList, UpdateScriptInformation[] scriptList, ObsoleteEntry[] obsoleteList, string[] serviceList, string[] processList)
        {
            if (fileList == null)
                throw new ArgumentNullException("fileList");

            if (scriptList == null)
                throw new ArgumentNullException("scriptList");

            if (obsoleteList == null)
                throw new ArgumentNullException("obsoleteList");

            if (serviceList == null)
                throw new ArgumentNullException("serviceList");

            if (processList == null)
                throw new ArgumentNullException("processList");

            // ReadOnlyCollection wraps the given array without copying it, so later changes the
            // caller makes to that array still show through.
            this.FileList = new ReadOnlyCollection<UpdateFileInformation>(fileList);
            this.ScriptList = new ReadOnlyCollection<UpdateScriptInformation>(scriptList);
            this.ObsoleteList = new ReadOnlyCollection<ObsoleteEntry>(obsoleteList);
            this.ServiceList = new ReadOnlyCollection<string>(serviceList);
            this.ProcessList = new ReadOnlyCollection<string>(processList);
        }
    }
}
