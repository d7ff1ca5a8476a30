namespace Rallatro.Models
{
    /// <summary>
    /// Раскладка выгружаемых данных по файлам.
    /// </summary>
    public enum ExportFileMode
    {
        /// <summary>
        /// Один файл.
        /// </summary>
        SingleFile = 0,

        /// <summary>
        /// Файл на каждый узел учёта.
        /// </summary>
        FilePerNode = 1,

        /// <summary>
        /// Файл на каждую точку учёта.
        /// </summary>
        FilePerMeasurePoint = 2,
    }
}
