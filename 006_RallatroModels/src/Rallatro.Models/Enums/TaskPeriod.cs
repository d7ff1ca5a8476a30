namespace Rallatro.Models
{
    /// <summary>
    /// Вид периода данных задачи (отчёта), отсчитываемого от даты запуска.
    /// </summary>
    public enum TaskPeriod
    {
        /// <summary>
        /// Предыдущие сутки (заданное число суток).
        /// </summary>
        PreviousDays = 0,

        /// <summary>
        /// Предыдущие недели.
        /// </summary>
        PreviousWeeks = 1,

        /// <summary>
        /// Предыдущие месяцы.
        /// </summary>
        PreviousMonths = 2,

        /// <summary>
        /// Предыдущие годы.
        /// </summary>
        PreviousYears = 3,
    }
}
