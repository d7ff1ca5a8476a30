namespace Rallatro.Models
{
    /// <summary>
    /// Разделитель целой и дробной части чисел в выгрузке.
    /// </summary>
    public enum DecimalSeparator
    {
        /// <summary>
        /// Точка.
        /// </summary>
        Point = 0,

        /// <summary>
        /// Запятая.
        /// </summary>
        Comma = 1,
    }
}
