namespace Rallatro.Models
{
    /// <summary>
    /// Параметры ответа на запрос резервного копирования базы данных
    /// </summary>
    public class BackupDatabaseResponseParameters
    {
        /// <summary>
        /// Файл с резервной копией базы данных, сформированный на сервере
        /// </summary>
        public string FileName { get; set; }
    }
}
