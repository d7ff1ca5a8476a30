/*
 * Reads fixed-size values from absolute offsets of an in-memory buffer: 2-byte unsigned integers,
 * single bytes, 8-byte doubles and Windows-1251 strings. Every reader goes through Read, which
 * checks bounds, seeks and copies the bytes, so each call moves the stream's Position.
 */
using System;
using System.Text;
using System.IO;

namespace Rallatro.Plugins.ValtaVo
{
    /// <summary>
    /// Методы расширения для потока данных
    /// </summary>
    static class MemoryStreamExtensions
    {
        /// <summary>
        /// Чтение 2-байтного целого числа
        /// </summary>
        internal static UInt16 ReadUInt16(this MemoryStream stream, Int32 position)
        {
            // BitConverter uses the machine's byte order, so on little-endian hardware bytes 0x34
            // 0x12 give 0x1234.
            return BitConverter.ToUInt16(Read(stream, position, 2), 0);
        }

        /// <summary>
        /// Чтение 1 байта
        /// </summary>
        internal static Byte ReadByte(this MemoryStream stream, Int32 position)
        {
            return Read(stream, position, 1)[0];
        }

        /// <summary>
        /// Чтение строки
        /// </summary>
        internal static String ReadString(this MemoryStream stream, Int32 position, Int32 length)
        {
            var buffer = Read(stream, position, length);
            return Encoding.GetEncoding("Windows-1251").GetString(buffer);
        }

        /// <summary>
        /// Чтение числа с плавающей точкой
        /// </summary>
        internal static double ReadDouble(this MemoryStream stream, Int32 position)
        {
            return BitConverter.ToDouble(Read(stream, position, 8), 0);
        }

        static Byte[] Read(MemoryStream stream, Int32 position, Int32 count)
        {
            // position must lie inside the stream even for a zero count, so reading at position ==
            // Length throws; with Length 10, ReadDouble at 8 fails the count check because only 2
            // bytes remain.
            if (position < 0 || position >= stream.Length)
                throw new ArgumentOutOfRangeException("position");
            if (count < 0 || count > stream.Length - position)
                throw new ArgumentOutOfRangeException("count");

            var buffer = new Byte[count];
            stream.Position = position;
            stream.Read(buffer, 0, count);

            return buffer;
        }
    }
}
