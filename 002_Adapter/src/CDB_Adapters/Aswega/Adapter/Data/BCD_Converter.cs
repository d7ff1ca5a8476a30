using System;

namespace Rallatro.Plugins.AswegaAdapter
{
    /// <summary>
    /// Класс преобразования чисел из формата BCD в десятичный
    /// </summary>
    class BcdConverter
    {
        /// <summary>
        /// Выполняет преобразования из значений BCD в десятичные
        /// </summary>
        public static byte ToDecimal(byte bcd)
        {
            byte deviceValue = 0;
            // Formats the value as hex and parses those digits as decimal, so 0x25 becomes 25. A
            // nibble above 9 (for example 0x1A, which formats as "1A") fails to parse and throws.
            if (!Byte.TryParse(String.Format("{0:X}", bcd), out deviceValue))
                throw new Exception(String.Format("Ошибка преобразования значения 0x{0:X} из формата BCD", bcd));

            return deviceValue;
        }

        /// <summary>
        /// Выполняет преобразования из значений BCD в десятичные
        /// </summary>
        public static int ToDecimal(int bcd)
        {
            int deviceValue = 0;
            // Negative values format as eight hex digits ("FFFFFF.."), which never parse, so they
            // throw.
            if (!Int32.TryParse(String.Format("{0:X}", bcd), out deviceValue))
                throw new Exception(String.Format("Ошибка преобразования значения 0x{0:X} из формата BCD", bcd));

            return deviceValue;
        }

        /// <summary>
        /// Выполняет преобразования из значений BCD в десятичные
        /// </summary>
        public static uint ToDecimal(uint bcd)
        {
            uint deviceValue = 0;
            // 0x12345678 becomes 12345678. The largest valid input, 0x99999999, gives 99999999.
            if (!UInt32.TryParse(String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:X}", bcd), out deviceValue))
                throw new Exception(String.Format("Ошибка преобразования значения 0x{0:X} из формата BCD", bcd));

            return deviceValue;
        }

        /// <summary>
        /// Выполняет преобразования из значений BCD в десятичные
        /// </summary>
        public static long ToDecimal(long bcd)
        {
            long deviceValue = 0;
            // Hex formatting uses invariant culture so the digits do not depend on the thread
            // culture.
            if (!Int64.TryParse(String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:X}", bcd), out deviceValue))
                throw new Exception(String.Format("Ошибка преобразования значения 0x{0:X} из формата BCD", bcd));

            return deviceValue;
        }
    }
}
