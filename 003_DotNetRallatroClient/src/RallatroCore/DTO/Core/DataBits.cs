/*
 * Flag set of data-bit counts; Seven | Eight = 0x3 holds both, None = 0 neither.
 */
using System;
using System.ComponentModel;

namespace Rallatro.Core
{
    /// <summary>
    /// Количество бит данных
    /// </summary>
    [Flags]
    public enum DataBits : byte
    {
        [Description("Не определено")]
        None = 0x00,
        [Description("7")]
        Seven = 0x01,
        [Description("8")]
        Eight = 0x02,
    }
}
