using System.Text.Json.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Ответ с данными выгрузки показаний.
    /// </summary>
    public class ExportDataResponseParameters
    {
        /// <summary>
        /// Данные файла.
        /// </summary>
        public byte[] FileData { get; set; }

        /// <summary>
        /// Имя файла.
        /// </summary>
        public string FileName { get; set; }
    }
}
