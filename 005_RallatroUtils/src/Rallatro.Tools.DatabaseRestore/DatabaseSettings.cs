/*
 * Holds the server, database name, authentication choice and credentials for a database operation.
 */
using Rallatro.Telemetry.Utils;

namespace Rallatro.Tools.DatabaseRestore
{
    class DatabaseSettings
    {
        internal string Server;
        internal string DatabaseName;
        internal bool WinAuth;
        internal string User;
        internal string Password;
    }
}
