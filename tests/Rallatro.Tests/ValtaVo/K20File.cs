using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Rallatro.Tests.ValtaVo
{
    /// <summary>
    /// Собирает файл архива пульта Луч-МК (.K20) по разметке, которую читает K20Archive.
    /// </summary>
    static class K20File
    {
        static readonly Encoding Cp1251 = Encoding.GetEncoding(1251);

        /// <param name="archiveType">0x1C часовой, 0x1B суточный, 0x1A месячный, 0x19 интеграторы.</param>
        /// <param name="columns">Код параметра, местное имя и значения по записям (даты — OLE Automation).</param>
        public static string Write(string directory, string fileName, byte archiveType, byte device, byte syst,
            string deviceName, string serial, params (byte Code, string Name, double[] Values)[] columns)
        {
            // The row count comes from the first column, so all columns must have the same length.
            // The count is stored in one byte, so at most 255 rows.
            int rows = columns[0].Values.Length;
            // The header is 57 zero bytes. Codes start at offset 14, leaving room for 43 columns.
            var bytes = new List<byte>(new byte[57]);
            // The column count is stored plus 100: 5 columns give 105.
            bytes[0] = (byte)(columns.Length + 100);
            bytes[2] = (byte)rows;
            bytes[7] = archiveType;
            bytes[9] = syst;
            bytes[12] = device;
            for (int i = 0; i < columns.Length; i++)
                bytes[14 + i] = columns[i].Code;
            // Names come first, then values column by column, each an 8-byte double in machine
            // byte order.
            foreach (var column in columns)
                AddString(bytes, column.Name);
            foreach (var column in columns)
                foreach (double value in column.Values)
                    bytes.AddRange(BitConverter.GetBytes(value));
            if (archiveType == 0x1B || archiveType == 0x1A)
            {
                // суточный и месячный архивы: блок параметров архива (одна строка значений и признаков, без разрешений)
                bytes.AddRange(BitConverter.GetBytes((ushort)1));
                // One 8-byte value and one flag byte per column: 3 columns give 27 bytes.
                bytes.AddRange(new byte[columns.Length * 8 + columns.Length]);
                bytes.AddRange(BitConverter.GetBytes((ushort)0));
                bytes.AddRange(new byte[124]);
            }
            else
            {
                // блок признаков ячеек (байт на ячейку) и ширины столбцов
                bytes.AddRange(new byte[columns.Length * rows + 124]);
            }
            // The reader expects the trailing strings in this order, with the serial last.
            AddString(bytes, deviceName);
            AddString(bytes, "Узел 1");
            AddString(bytes, serial);

            string path = Path.Combine(directory, fileName);
            File.WriteAllBytes(path, bytes.ToArray());
            return path;
        }

        /// <summary>
        /// A one-byte length prefix, and code page 1251 uses one byte per character, so strings are
        /// limited to 255 characters.
        /// </summary>
        static void AddString(List<byte> bytes, string text)
        {
            byte[] data = Cp1251.GetBytes(text);
            bytes.Add((byte)data.Length);
            bytes.AddRange(data);
        }
    }
}
