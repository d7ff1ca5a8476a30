/*
 * Byte-sized room kind, Living or Nonresidential; zero, the default, is Living.
 */
using System.ComponentModel;

namespace Rallatro.Communal
{
    /// <summary>
    /// Тип комнаты
    /// </summary>
    public enum RoomType : byte
    {
        [Description("Жилое")]
        Living = 0,
        [Description("Нежилое")]
        Nonresidential = 1
    }
}
