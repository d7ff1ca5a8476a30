namespace Rallatro.Common
{
    /// <summary>
    /// Код завершения задачи.
    /// </summary>
    public enum TaskCompletionCode
    {
        /// <summary>
        /// Выполнено.
        /// </summary>
        Succeed = 0,

        /// <summary>
        /// Отменено по сроку.
        /// </summary>
        Expired = 2,

        /// <summary>
        /// Выполнено с ошибкой.
        /// </summary>
        Error = 5
    }
}
