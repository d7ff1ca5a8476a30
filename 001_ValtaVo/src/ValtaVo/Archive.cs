using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Rallatro.Data;

namespace Rallatro.Plugins.ValtaVo
{
    /// <summary>
    /// Базовый класс архива данных прибора.
    /// </summary>
    public abstract class Archive
    {
        internal abstract void Read();

        internal abstract ArchiveData GetData();

        internal abstract DataTable GetDataForPreview();

        internal abstract List<string> GetSystemParamNames();

        internal abstract List<string> GetParamNamesForPreview();

        public string FileName { get; protected set; }

        public string DeviceName { get; protected set; }

        public string DeviceSerialNumber { get; protected set; }

        public DeviceDataType Type { get; protected set; }

        public string DataPeriod { get; protected set; }

        /// <summary>
        /// Возвращает прочитанный архив для файла или null, если формат файла не поддерживается.
        /// </summary>
        /// <param name="filePath">Полное имя файла архива.</param>
        internal static Archive Get(string filePath)
        {
            if (!CheckFileNameFormat(Path.GetFileName(filePath)) || !filePath.ToUpper().EndsWith("K20"))
                return null;

            Archive archive = new K20Archive(filePath);
            archive.Read();
            return archive;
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
