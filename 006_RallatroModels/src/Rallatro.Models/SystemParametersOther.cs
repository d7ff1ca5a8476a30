namespace Rallatro.Models
{
    /// <summary>
    /// AllowedNodeFileExtensions starts empty rather than null. This class does not define the
    /// format of the extension list.
    /// </summary>
    public class SystemParametersOther
    {
        /// <summary>
        /// Сохранять сгенерированные отчеты в базу данных
        /// </summary>
        public bool SaveGeneratedReportToDataBase { get; set; }

        /// <summary>
        /// Базовый URL
        /// </summary>
        public string BaseAddress { get; set; }

        /// <summary>
        /// Допустимые расширения файлов объектов учёта
        /// </summary>
        public string AllowedNodeFileExtensions { get; set; } = string.Empty;
    }
}
