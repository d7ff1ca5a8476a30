using System.Text.Json.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Ответ с результатом импорта Excel файла
    /// </summary>
    public class ExcelImportResponseParameters
    {
        /// <summary>
        /// Лог-сообщения
        /// </summary>
        public ImportLogMessage[] Messages { get; set; }
    }

    /// <summary>
    /// Сообщение для отображения в логе импорта
    /// </summary>
    public class ImportLogMessage
    {
        /// <summary>
        /// Содержимое сообщения
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Тип сообщений
        /// </summary>
        public string Type { get; set; }
    }
}
