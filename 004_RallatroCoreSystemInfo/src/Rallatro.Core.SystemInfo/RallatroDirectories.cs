/*
 * Resolves the product's data, log and config folder paths for the current OS. Each property
 * recomputes its path on every access and creates no directories. On non-Windows systems the paths
 * are /var/RALLATRO, /var/RALLATRO/Logs and /etc/RALLATRO. On Windows, data goes under the common
 * application data folder and config is the running application's base directory.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Rallatro
{
    public static class RallatroDirectories
    {
        private static string RootDataDir
        {
            get
            {
                var isWindows = RuntimeInformation.IsOSPlatform(OSPlatform.Windows);
                return isWindows
                    ? Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)
                    : @"/var/";
            }
        }
        

        public static string Data => Path.Combine(RootDataDir, "RALLATRO");

        public static string Logs => Path.Combine(Data, "Logs");

        public static string Config
        {
            get
            {
                var isWindows = RuntimeInformation.IsOSPlatform(OSPlatform.Windows);

                return isWindows ? AppContext.BaseDirectory : "/etc/RALLATRO";
            }
        }
    }
}
