using System;
using System.Text;

namespace Rallatro.Plugins.ValtaVo
{
    /// <summary>
    /// Класс для чтения файла дисплея ПКФ "Луч-МК" типа "*.К20"
    /// </summary>
    class K20Reader            
    {
        /// <summary>
        /// Массив байтов из файла
        /// </summary>
        private readonly byte[] file;

        internal K20Reader(byte[] file)
        {
            // The caller's array is kept as is, so later changes to it show up in reads.
            this.file = file;
        }

        /// <summary>
        /// Считывает два байта начиная с позиции position как целое
        /// </summary>
        internal ushort ReadUInt16(int position)
        {
            // Byte order follows BitConverter, which means the running machine's endianness.
            return BitConverter.ToUInt16(Read(position, 2), 0);
        }

        /// <summary>
        /// Считывает байт с позиции position
        /// </summary>
        internal byte ReadByte(int position)
        {
            return Read(position, 1)[0];
        }

        /// <summary>
        /// Считывает строку длинной length, начиная с позиции position
        /// </summary>
        internal string ReadString(int position, int length)
        {
            byte[] strTmp = Read(position, length);
            // Windows-1251 is single-byte, so length counts both bytes and characters.
            return Encoding.GetEncoding("Windows-1251").GetString(strTmp);
        }

        /// <summary>
        /// Считывает 8байтное число двойной точности с плавающей запятой, начиная с позиции position
        /// </summary>
        internal double ReadDouble(int position)
        {
            return BitConverter.ToDouble(Read(position, 8), 0);
        }

        #region Private Members

        /// <summary>
        /// Чтение count байтов из файла начиная с позиции position
        /// </summary>
        /// <param name="position">Положение в файле</param>
        /// <param name="count">Количество считываемых байтов</param>
        /// <returns>Массив считанных байтов</returns>
        private byte[] Read(int position, int count)
        {
            // A position equal to the file length is rejected even when count is 0.
            if (position < 0 || position >= file.Length)
                throw new ArgumentOutOfRangeException("position");
            // Comparing with file.Length - position instead of position + count avoids int
            // overflow. With a 10-byte file and position 8, count may be at most 2.
            if (count < 0 || count > file.Length - position)
                throw new ArgumentOutOfRangeException("count");
            byte[] buffer = new byte[count];
            // Callers get a copy, so they cannot change the stored bytes.
            Array.Copy(file, position, buffer, 0, count);
            return buffer;
        }

        #endregion
    }
}
