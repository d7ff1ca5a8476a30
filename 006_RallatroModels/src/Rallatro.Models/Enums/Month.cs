namespace Rallatro.Models
{
    /// <summary>
    /// Месяц года.
    /// </summary>
    public enum Month
    {
        /// <summary>
        /// Январь.
        /// </summary>
        January = 1,

        /// <summary>
        /// Февраль.
        /// </summary>
        February = 2,

        /// <summary>
        /// Март.
        /// </summary>
        March = 3,

        /// <summary>
        /// Апрель.
        /// </summary>
        April = 4,

        /// <summary>
        /// Май.
        /// </summary>
        May = 5,

        /// <summary>
        /// Июнь.
        /// </summary>
        June = 6,

        /// <summary>
        /// Июль.
        /// </summary>
        July = 7,

        /// <summary>
        /// Август.
        /// </summary>
        August = 8,

        /// <summary>
        /// Сентябрь.
        /// </summary>
        September = 9,

        /// <summary>
        /// Октябрь.
        /// </summary>
        October = 10,

        /// <summary>
        /// Ноябрь.
        /// </summary>
        November = 11,

        /// <summary>
        /// Декабрь.
        /// </summary>
        December = 12,
    }
}
