/*
 * Declares the abstract base for a device data archive. Derived classes supply the import and
 * preview tables and the parameter name lists, and set the file and device properties through
 * their protected setters. The static CheckFileNameFormat tests a file name by itself, without
 * opening the file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Rallatro.Plugins.Attributes;

namespace Rallatro.Plugins.AswegaAdapter
{
    /// <summary>
    /// Базовый класс архива данных прибора.
    /// </summary>
    public abstract class Archive
    {
        internal abstract DataTable GetDataForImport();

        internal abstract DataTable GetDataForPreview();

        internal abstract List<string> GetSystemParamNames();

        internal abstract List<string> GetParamNamesForPreview();

        public string FileName { get; protected set; }

        public string DeviceName { get;protected set;}

        public string DeviceSerialNumber { get;protected set;}

        public RecordType Type { get; protected set; }

        public string DataPeriod { get; protected set; }

        internal static Archive Get(string filePath)
        {
            return null;
        }

        /// <summary>
        /// Проверяет правильность имени файла
        /// </summary>
        /// <param name="file">Файл для проверки</param>
        internal static bool CheckFileNameFormat(string file)
        {
            // минимальная длинна имени ХХХХ_ХХ(ХХ).КХХ
            if (file.Length < 10)
            {
                return false;
            }
            // 5 символ имени файла определяет архив суточный/часовой/месячный/15-и минутный/лог
            if ((file[4].ToString().ToUpper() == "A") || (file[4].ToString().ToUpper() == "H") || (file[4].ToString().ToUpper() == "I") || (file[4].ToString().ToUpper() == "O"))
            {
                // расширение проверяем
                if (file.ToUpper().EndsWith("K20") || file.ToUpper().EndsWith("CSV"))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
