namespace Rallatro.Plugins.AswegaAdapter
{
    /// <summary>
    /// Статус результата импорта записи
    /// </summary>
    public enum ImportStatus
    {
        /// <summary>
        /// Статус не определен
        /// </summary>
        None = 0,

        /// <summary>
        /// Успешно
        /// </summary>
        Success = 1,

        /// <summary>
        /// Ошибка
        /// </summary>
        Error = 2
    }
}
