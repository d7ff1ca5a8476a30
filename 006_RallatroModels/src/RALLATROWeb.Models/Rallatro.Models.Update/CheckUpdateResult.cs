/*
 * Result of an update check. It compares the available build, version and date with those of the
 * installed product, and adds the download size, the changelog and any warning messages. Flags
 * report which areas the update touches and whether a database backup is required first.
 */
using System;

namespace Rallatro.Models.Update
{
    public class CheckUpdateResult
    {
        public int Result;
        public int Build;
        public string Version;
        public DateTime Date;
        public int InstalledProductBuild;
        public string InstalledProductVersion;
        public DateTime InstalledProductDate;

        public long DownloadSize;
        public string Changelog;
        public WarnMessage[] WarningMessages;

        public bool HasProductFileSystemUpdates;
        public bool HasProductDataBaseUpdates;
        public bool HasDistributionUpdates;
        public bool HasPluginsUpdates;

        public bool DataBaseBackupDemand;
    }
}
