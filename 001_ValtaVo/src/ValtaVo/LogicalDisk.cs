using System.IO;

namespace Rallatro.Plugins.ValtaVo
{
    /// <summary>
    /// Логический диск.
    /// </summary>
    public class LogicalDisk
    {
        public DriveType DriveType; //тип диска

        public string Name; //имя диска, например, "C:\"

        public string VolumeLabel; //локальная или сетевая метка

        /// <summary>
        /// Возвращает логический диск в виде строки.
        /// </summary>
        public override string ToString()
        {
            // The label is appended only when present, e.g. "C:\ (Data)". Otherwise only the name
            // is returned.
            string label = string.IsNullOrEmpty(VolumeLabel) ? "" : " (" + VolumeLabel + ")";
            return Name + label;
        }
    }
}
