namespace Rallatro.Models.Analysis
{
    /// <summary>
    /// Вид события календаря анализа.
    /// </summary>
    public enum CalendarEventType
    {
        /// <summary>
        /// Праздничный день.
        /// </summary>
        Holiday = 0,

        /// <summary>
        /// Выходной день.
        /// </summary>
        DayOff = 1,

        /// <summary>
        /// Рабочий день.
        /// </summary>
        WorkingDay = 2,

        /// <summary>
        /// Начало отопительного сезона.
        /// </summary>
        HeatingSeasonStart = 3,

        /// <summary>
        /// Конец отопительного сезона.
        /// </summary>
        HeatingSeasonEnd = 4,
    }
}
