/*
 * Message severity levels as bit flags, one bit per level, so a filter can test any level with a
 * bitwise AND.
 */
using System.ComponentModel;


namespace Rallatro
{
    [System.Flags]
    public enum Importance : byte
    {
        [Description("Ошибка")]
        Error = 1,

        [Description("Предупреждение")]
        Warn = 2,

        [Description("Информация")]
        Info = 4,

        [Description("Отладка")]
        Debug = 8,

        [Description("Критическая ошибка")]
        FatalError = 16,

        /// <summary>
        /// Any is 31, the OR of all five levels: 1+2+4+8+16.
        /// </summary>
        [Description("Все")]
        Any = 31,
    }
}
