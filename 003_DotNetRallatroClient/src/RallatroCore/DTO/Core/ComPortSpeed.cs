/*
 * Flag set of serial port speeds in a short, one bit per baud rate, so one value can hold several
 * rates, e.g. Baud_9600 | Baud_19200 = 0x28.
 */
using System;
using System.ComponentModel;

namespace Rallatro.Core
{
    /// <summary>
    /// Скорость порта
    /// </summary>
    [Flags]
    public enum ComPortSpeed : short
    {
        None = 0x00,
        [Description("1200")]
        Baud_1200 = 0x01,
        [Description("2400")]
        Baud_2400 = 0x02,
        [Description("4800")]
        Baud_4800 = 0x04,
        [Description("9600")]
        Baud_9600 = 0x08,
        [Description("14400")]
        Baud_14400 = 0x10,
        [Description("19200")]
        Baud_19200 = 0x20,
        [Description("28800")]
        Baud_28800 = 0x40,
        [Description("38400")]
        Baud_38400 = 0x80,
        [Description("57600")]
        Baud_57600 = 0x100,
        [Description("115200")]
        Baud_115200 = 0x200,
        /// <summary>
        /// 300 and 600 baud take the highest bits, so numeric order is not baud order: Baud_300
        /// (0x400) compares above Baud_115200 (0x200).
        /// </summary>
        [Description("300")]
        Baud_300 = 0x400,
        [Description("600")]
        Baud_600 = 0x800,
    }
}
