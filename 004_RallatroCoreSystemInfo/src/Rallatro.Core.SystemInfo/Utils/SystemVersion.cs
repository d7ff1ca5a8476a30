/*
 * Reads product installation details from the HKLM\SOFTWARE\RALLATRO\RALLATRO_UCHET registry key.
 * Each getter opens that key through OpenRegKey and disposes it afterwards. A missing key or value
 * throws FileNotFoundException, and a blank or non-positive value throws ArgumentException.
 * IsComponentInstalled is the exception: it never throws and reports any failure as false.
 */
using System;
using System.IO;
using Microsoft.Win32;

namespace Rallatro.Utils
{
    public static class SystemVersion
    {
        public static string GetVersion()
        {
            using (var key = OpenRegKey())
            {
                var version = key.GetValue("Version") as string;
                if (version == null)
                    throw new FileNotFoundException("Не удалось определить версию установленного продукта.");

                // The blank check uses a trimmed copy, but the original string, surrounding spaces
                // included, is what gets returned.
                if (version.Trim().Length == 0)
                    throw new ArgumentException("Версия продукта задана неверно.");

                return version;
            }
        }

        public static int GetBuildNumber()
        {
            using (var key = OpenRegKey())
            {
                var value = key.GetValue("Build");
                // Build must be stored as a DWORD. A string value such as "123" fails the type
                // check and throws FileNotFoundException, not ArgumentException.
                if (value == null || value.GetType() != typeof (int))
                    throw new FileNotFoundException("Не удалось определить номер сборки установленного продукта.");

                if ((int) value <= 0)
                    throw new ArgumentException("Номер сборки продукта задан неверно.");

                return (int) value;
            }
        }

        public static string GetRootDirectory()
        {
            using (var key = OpenRegKey())
            {
                var value = key.GetValue("RootDirectory");
                if (value == null || value.GetType() != typeof (string))
                    throw new FileNotFoundException("Не удалось определить папку установки продукта.");

                if (((string) value).Trim().Length == 0)
                    throw new ArgumentException("Папка установки продукта задана неверно.");

                return (string) value;
            }
        }

        /// <summary>
        /// True only when a Components subkey with the given name exists. A missing root key or any
        /// other error returns false.
        /// </summary>
        public static bool IsComponentInstalled(string componentName)
        {
            try
            {
                using (var rootKey = OpenRegKey())
                using (var componentKey = rootKey.OpenSubKey(Path.Combine("Components", componentName)))
                {
                    if (componentKey == null)
                        return false;
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Opens the key read-only; the caller owns the returned key and must dispose it.
        /// </summary>
        private static RegistryKey OpenRegKey()
        {
            var rallatroKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\RALLATRO\RALLATRO_UCHET");
            if (rallatroKey == null)
                throw new FileNotFoundException("Не найдена информация об установленном продукте.");

            return rallatroKey;
        }
    }
}
