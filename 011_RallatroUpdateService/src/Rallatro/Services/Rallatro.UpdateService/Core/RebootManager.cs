/*
 * Tracks whether a restart is pending and starts one. The pending flag is a volatile registry
 * subkey under HKLM, which is held only in memory and is gone after the next boot.
 * GetIsRebootRequired only checks whether that subkey exists. InitiateSystemReboot enables the
 * shutdown privilege, requests a restart and then disables the privilege again.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Security;
using System.Threading;
using Rallatro.UpdateService.Utils;
using Microsoft.Win32;
using Rallatro.Utils;

namespace Rallatro.UpdateService.Core
{
    class RebootManager
    {
        private const string RebootRequiredKeyName = "RebootRequired";

        public bool GetIsRebootRequired()
        {
            // Path.Combine joins the parts with a backslash on Windows, giving the full path of
            // the flag subkey.
            string registryKeyName = Path.Combine(@"SOFTWARE\RALLATRO\Updater", RebootRequiredKeyName);
            try
            {
                using (var subKey = Registry.LocalMachine.OpenSubKey(registryKeyName))
                {
                    return subKey != null;
                }
            }
            catch (SecurityException)
            {
                // Without read access the flag is reported as not set.
                return false;
            }
        }

        public void SetRebootRequired()
        {
            var subKey = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\RALLATRO\Updater", RegistryKeyPermissionCheck.ReadWriteSubTree);
            try
            {
                // CreateSubKey keeps the options of a key that already exists, so an old key is
                // deleted first to make sure the new one is volatile.
                if (IsSubKeyExists(subKey, RebootRequiredKeyName))
                    subKey.DeleteSubKey(RebootRequiredKeyName);
                
                subKey.CreateSubKey(RebootRequiredKeyName, RegistryKeyPermissionCheck.Default, RegistryOptions.Volatile).Close();
            }
            finally
            {
                subKey.Close();
            }
        }
        
        private static bool IsSubKeyExists(RegistryKey parentKey, string keyName)
        {
            return parentKey.GetSubKeyNames().Any(x => x == keyName);
        }
        
        public void InitiateSystemReboot(TimeSpan timeOut)
        {
            EnableShutdownPrivilege();

            var reason = Win32Api.ShutdownReason.SHTDN_REASON_MAJOR_APPLICATION
                | Win32Api.ShutdownReason.SHTDN_REASON_MINOR_INSTALLATION
                | Win32Api.ShutdownReason.SHTDN_REASON_FLAG_PLANNED;
            string message = "Для завершения обновления ЛЭРС УЧЕТ требуется перезагрузка.";

            try
            {
                int lastError;

                while (true)
                {
                    var flags = Win32Api.ShutdownFlags.SHUTDOWN_FORCE_OTHERS
                        | Win32Api.ShutdownFlags.SHUTDOWN_RESTART
                        | Win32Api.ShutdownFlags.SHUTDOWN_RESTARTAPPS;

                    // The timeout is truncated to whole seconds, for example 90.7 s becomes 90.
                    // The return value is treated as a Win32 error code.
                    lastError = Win32Api.InitiateShutdown(null, message, (uint)timeOut.TotalSeconds, flags, reason);

                    if (lastError == Win32Api.ERROR_SUCCESS)
                        return;

                    // Not-ready is retried every 2 s with no limit on attempts; any other failure
                    // leaves the loop.
                    if (lastError == Win32Api.ERROR_NOT_READY)
                    {
                        Thread.Sleep(2000);
                        continue;
                    }

                    break;
                }

                // A shutdown that is already running or scheduled gets its own exception type;
                // every other code becomes a Win32Exception.
                if (lastError == Win32Api.ERROR_SHUTDOWN_IN_PROGRESS || lastError == Win32Api.ERROR_SHUTDOWN_IS_SCHEDULED)
                    throw new ShutdownIsInProgressException("Завершение работы системы уже было запланировано или выполняется в данный момент.");
                
                throw new Win32Exception(lastError);
            }
            finally
            {
                DisableShutdownPrivilege();
            }
        }
        
        private void EnableShutdownPrivilege()
        {
            TokenPrivilege.Enable("SeShutdownPrivilege");
        }
        
        private void DisableShutdownPrivilege()
        {
            TokenPrivilege.Disable("SeShutdownPrivilege");
        }
    }
}
