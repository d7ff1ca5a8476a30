namespace Rallatro.Common
{
    /// <summary>
    ///     Идентификатор системной задачи.
    /// </summary>
    public enum SystemTaskIdentifer
    {
        /// <summary>
        ///     Ничего не определено.
        /// </summary>
        None = 0,
        
        /// <summary>
        ///     Проверка наличия новой версии программы.
        /// </summary>
        CheckForUpdates = 3,
        
        /// <summary>
        ///     Резервное копирование базы данных.
        /// </summary>
        BackupDatabase = 4
    }
}
