using System.ComponentModel;

namespace Rallatro.Poll
{
    /// <summary>
    /// Режим отопления.
    /// </summary>
    public enum OperationMode
    {
        /// <summary>
        /// Не определено.
        /// </summary>
        None = 0,

        /// <summary>
        /// Зима.
        /// </summary>
        [Description("Зима")]
        Winter = 1,

        /// <summary>
        /// Лето.
        /// </summary>
        [Description("Лето")]
        Summer = 2,
    }
}
