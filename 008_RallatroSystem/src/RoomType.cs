using System.ComponentModel;

namespace Rallatro.Communal
{
    /// <summary>
    /// Тип квартиры
    /// </summary>
    public enum RoomType
    {
        /// <summary>
        /// Жилое
        /// </summary>
        [DescriptionAttribute("Жилое")]
        Living = 0,

        /// <summary>
        /// Нежилое
        /// </summary>
        [DescriptionAttribute("Нежилое")]
        Nonresidential = 1
    }
}
