/*
 * Extends the database connection settings with the backup file, the server access mode, and the
 * SQL login names and password.
 */
using System.Windows.Forms;


namespace Rallatro.Tools.DatabaseRestore
{
    internal class RestoreSettings : DatabaseSettings
    {
        internal string BackupFile;

        public RallatroServerAccess AccessMode { get; set; }

        public string ServerSqlPassword { get; set; }

        internal string serverSqlLogin;

        internal string updaterSqlLogin;
    }
}
