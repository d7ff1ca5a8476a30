using System;

namespace Rallatro.Core
{
    /// <summary>
    /// Скорости работы COM-порта.
    /// </summary>
    [Flags]
    public enum ComPortSpeed 
    {
        /// <summary>
        /// Пустая единица.
        /// </summary>
        None = 0,

        /// <summary>
        /// 1200 Бод.
        /// </summary>
        Baud_1200 = 1,

        /// <summary>
        /// 2400 Бод.
        /// </summary>
        Baud_2400 = 2,

        /// <summary>
        /// 4800 Бод.
        /// </summary>
        Baud_4800 = 4,

        /// <summary>
        /// 9600 Бод.
        /// </summary>
        Baud_9600 = 8,

        /// <summary>
        /// 14400 Бод.
        /// </summary>
        Baud_14400 = 16,
        
        /// <summary>
        /// 19200 Бод.
        /// </summary>
        Baud_19200 = 32,

        /// <summary>
        /// 28800 Бод.
        /// </summary>
        Baud_28800 = 64,

        /// <summary>
        /// 38400 Бод.
        /// </summary>
        Baud_38400 = 128,

        /// <summary>
        /// 57600 Бод.
        /// </summary>
        Baud_57600 = 256,

        /// <summary>
        /// 115200 Бод.
        /// </summary>
        Baud_115200 = 512
    }
}
