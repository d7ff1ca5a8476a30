namespace Rallatro.Models
{
    /// <summary>
    /// Формат файла выгрузки.
    /// </summary>
    public enum ExportType
    {
        /// <summary>
        /// XML.
        /// </summary>
        Xml = 0,

        /// <summary>
        /// CSV.
        /// </summary>
        Csv = 1,

        /// <summary>
        /// Excel.
        /// </summary>
        Excel = 2,

        /// <summary>
        /// XML 80020.
        /// </summary>
        Xml80020 = 3,
    }
}
