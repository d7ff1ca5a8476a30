namespace Rallatro.Models
{
    /// <summary>
    /// Месяц или день недели начала и конца периода задачи.
    /// </summary>
    public enum TaskPeriodMonthDay
    {
        /// <summary>
        /// Не задан.
        /// </summary>
        None = 0,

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

        /// <summary>
        /// Понедельник.
        /// </summary>
        Monday = 101,

        /// <summary>
        /// Вторник.
        /// </summary>
        Tuesday = 102,

        /// <summary>
        /// Среда.
        /// </summary>
        Wednesday = 103,

        /// <summary>
        /// Четверг.
        /// </summary>
        Thursday = 104,

        /// <summary>
        /// Пятница.
        /// </summary>
        Friday = 105,

        /// <summary>
        /// Суббота.
        /// </summary>
        Saturday = 106,

        /// <summary>
        /// Воскресенье.
        /// </summary>
        Sunday = 107,
    }
}
