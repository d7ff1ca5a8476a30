/*
 * Holds the facts gathered about one database of the system: server, name, connection string,
 * version, license, backup settings and server instance name. The constructor checks its arguments
 * before assigning any property, so a failed check never leaves a partly filled object. Only
 * ConnectionString and DoBackup can be changed after construction; every other property is fixed
 * there.
 */
using System;
using System.ComponentModel;

namespace Rallatro.UpdateService.Core
{
    /// <summary>
    /// Представляет информацию о базе данных автоматизированной системы обработки информации.
    /// </summary>
    internal class DataBaseInformation
    {
        /// <summary>
        /// Имя SQL-сервера.
        /// </summary>
        public string SqlServer { get; }

        /// <summary>
        /// Имя базы данных.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Строка подключения
        /// </summary>
        public string ConnectionString { get; set; }

        /// <summary>
        /// Информация о версии базы данных.
        /// </summary>
        public VersionInfo Version { get; private set; }

        /// <summary>
        /// Информация о лицензии автоматизированной системы обработки информации.
        /// </summary>
        public LicenseInformation LicenseInfo { get; private set; }

        /// <summary>
        /// Режим резервного копирования базы данных.
        /// </summary>
        public Administration.DataBaseBackupMode BackupMode { get; private set; }

        /// <summary>
        /// Папка резервного копирования.
        /// </summary>
        public string BackupDirectory { get; private set; }

        public string ServerInstanceName { get; private set; }

        /// <summary>
        /// Unlike most properties here, this has a public setter, so a caller can change it after
        /// construction.
        /// </summary>
        public bool DoBackup { get; set; }

        public DataBaseInformation(string connectionString, string sqlServer, string dataBaseName, VersionInfo version, LicenseInformation licenseInfo, Administration.DataBaseBackupMode backupMode, string backupDirectory, string serverInstanceName)
        {
            if (sqlServer is null)
                throw new ArgumentNullException(nameof(sqlServer));
            if (dataBaseName is null)
                throw new ArgumentNullException(nameof(dataBaseName));
            if (version is null)
                throw new ArgumentNullException(nameof(version));
            // Only the three named modes pass this check. Any other number cast to the enum raises
            // InvalidEnumArgumentException, which carries that number and the enum type.
            if(backupMode != Administration.DataBaseBackupMode.Disabled && backupMode != Administration.DataBaseBackupMode.Always && backupMode != Administration.DataBaseBackupMode.Demand)
                throw new InvalidEnumArgumentException(nameof(backupMode), (int)backupMode, typeof(Administration.DataBaseBackupMode));
            if(backupDirectory is null)
                throw new ArgumentNullException(nameof(backupDirectory));
            if(serverInstanceName == null)
                throw new ArgumentNullException(nameof(serverInstanceName));

            // connectionString is checked here, after the other arguments. So when both it and
            // sqlServer are null, the error names sqlServer. licenseInfo is the one argument with
            // no null check, so LicenseInfo may hold null.
            ConnectionString = connectionString ?? throw new ArgumentNullException(nameof(connectionString));
            SqlServer = sqlServer;
            Name = dataBaseName;
            Version = version;
            LicenseInfo = licenseInfo;
            BackupMode = backupMode;
            BackupDirectory = backupDirectory;
            ServerInstanceName = serverInstanceName;
        }
    }
}
