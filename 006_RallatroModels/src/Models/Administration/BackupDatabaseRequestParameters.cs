namespace Rallatro.Models
{
    /// <summary>
    /// Параметры запроса на резервное копирование базы данных.
    /// </summary>
    public class BackupDatabaseRequestParameters
    {
        /// <summary>
        /// Каталог резервных копий
        /// </summary>
        /// <remarks>
        /// Необязательный параметр, использует путь по умолчанию, если не указать значение.
        /// </remarks>
        public string? BackupDirectory { get; set; }
        /// <summary>
        /// Выполнить проверку резервной копии после завершения
        /// </summary>
        public bool VerifyAfterBackup { get; set; }
        /// <summary>
        /// Идентификатор подключения для получения уведомлений о состоянии резервного копирования. По умолчанию - CurrentConnectionId клиентского приложения.
        /// </summary>
        /// <remarks>
        /// Добавляется автоматически на сервере при формировании ответа.
        /// </remarks>
        public string ProgressConnectionId { get; set; }
    }
}
