namespace Rallatro.Models
{
    /// <summary>
    /// Направление обмена в дампе сеанса опроса.
    /// </summary>
    public enum DumpDirection
    {
        /// <summary>
        /// Запрос к устройству.
        /// </summary>
        Request = 0,

        /// <summary>
        /// Ответ устройства.
        /// </summary>
        Response = 1,
    }
}
