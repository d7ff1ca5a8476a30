/*
 * Builds K20 archive files with K20File and reads them back through Archive.Get. The tests check
 * header fields, the mapping from local column names to parameter names, data rows and the preview
 * table. They also check rejection of unknown parameter codes, a missing serial and a file name
 * outside the expected pattern. Each test gets its own temporary directory, created in the
 * constructor and deleted in Dispose.
 */
using System;
using System.IO;
using System.Linq;
using Rallatro.Data;
using Rallatro.Plugins.ValtaVo;
using Xunit;

namespace Rallatro.Tests.ValtaVo
{
    public class K20ArchiveTests : IDisposable
    {
        readonly string directory = Path.Combine(Path.GetTempPath(), "k20-" + Guid.NewGuid().ToString("N"));

        public K20ArchiveTests() => Directory.CreateDirectory(directory);

        public void Dispose() => Directory.Delete(directory, true);

        static readonly DateTime First = new DateTime(2024, 3, 15, 1, 0, 0);

        /// <summary>
        /// Hourly archive (0x1C) with three records one hour apart, starting at First, and columns
        /// for date, heat, mass, temperature and worktime.
        /// </summary>
        string KaratHourFile(string serial = "12345") => K20File.Write(directory, "0001H_01.K20", 0x1C, 0x01, 0, "КАРАТ-306", serial,
            (0x0E, "Дата", new[] { First.ToOADate(), First.AddHours(1).ToOADate(), First.AddHours(2).ToOADate() }),
            (0x00, "Тепло", new[] { 0.5, 0.25, 0.125 }),
            (0x01, "Масса", new[] { 10.0, 11.0, 12.0 }),
            (0x13, "Темп.", new[] { 70.5, 71.0, 69.5 }),
            (0x0D, "Наработка", new[] { 1.0, 1.0, 0.5 }));

        [Fact]
        public void KaratHourFileIsRead()
        {
            var archive = (K20Archive)Archive.Get(KaratHourFile());

            Assert.Equal(DeviceDataType.Hour, archive.Type);
            Assert.Equal(DeviceType.Karat, archive.Device);
            Assert.Equal("КАРАТ-306", archive.DeviceName);
            Assert.Equal("12345", archive.DeviceSerialNumber);
            // All three hours fall on the same day, so both ends of the period print the same
            // short date.
            Assert.Equal(First.ToShortDateString() + " - " + First.ToShortDateString(), archive.DataPeriod);
            // Each value column shows its local name followed by the mapped parameter in
            // parentheses; the date column keeps only its local name.
            Assert.Equal(new[] { "Дата", "Тепло (E1)", "Масса (G1)", "Темп. (T2)", "Наработка (worktime)" }, archive.GetParamNamesForPreview());

            ArchiveData data = archive.GetData();
            Assert.Equal(new[] { "E1", "G1", "T2", "worktime" }, data.paramNames);
            Assert.Equal(new[] { First, First.AddHours(1), First.AddHours(2) }, data.Data.Select(r => r.DateTime));
            // Params leaves out the date column. The second record gives heat 0.25, mass 11.0,
            // temperature 71.0 and worktime 1.0, in column order.
            Assert.Equal(new double?[] { 0.25, 11.0, 71.0, 1.0 }, data.Data[1].Params);
        }

        [Fact]
        public void DayArchiveSkipsItsParameterBlockToReachTheDevice()
        {
            // Daily archive (0x1B) with syst 200. For daily and monthly types K20File inserts a
            // parameter block before the device strings, and the reader has to step over it to
            // reach the name and serial.
            string path = K20File.Write(directory, "0001A_01.K20", 0x1B, 0x01, 200, "КАРАТ-011", "777",
                (0x0E, "Дата", new[] { new DateTime(2024, 3, 1).ToOADate(), new DateTime(2024, 3, 2).ToOADate() }),
                (0x10, "Тепло", new[] { 12.0, 13.5 }),
                (0x0D, "Наработка", new[] { 24.0, 23.0 }));

            var archive = Archive.Get(path);

            Assert.Equal(DeviceDataType.Day, archive.Type);
            Assert.Equal("КАРАТ-011", archive.DeviceName);
            Assert.Equal("777", archive.DeviceSerialNumber);
            Assert.Equal(new[] { "E2", "worktime1" }, archive.GetData().paramNames);   // КАРАТ-011: наработка по подсистеме (syst 200 — первая)
            // Second day: heat 13.5, worktime 23.0.
            Assert.Equal(new double?[] { 13.5, 23.0 }, archive.GetData().Data[1].Params);
        }

        [Fact]
        public void PreviewHoldsDatesAndValuesPerRow()
        {
            var table = Archive.Get(KaratHourFile()).GetDataForPreview();

            // The preview names the date column "Date" and uses the mapped parameter names for the
            // other columns.
            Assert.Equal(new[] { "Date", "E1", "G1", "T2", "worktime" }, table.Columns.Cast<System.Data.DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(3, table.Rows.Count);
            Assert.Equal(First.AddHours(2), table.Rows[2]["Date"]);
            // Preview cells hold float values; 69.5 is exactly representable, so the comparison is
            // exact.
            Assert.Equal(69.5f, table.Rows[2]["T2"]);
        }

        [Fact]
        public void FileNamesOtherThanConsoleArchivesAreNotArchives()
        {
            File.WriteAllText(Path.Combine(directory, "notes.K20"), "");

            // A name outside the pattern makes Get return null rather than throw. The pattern
            // rejects the letter X but accepts a lowercase a with a csv extension.
            Assert.Null(Archive.Get(Path.Combine(directory, "notes.K20")));
            Assert.False(Archive.CheckFileNameFormat("0001X_01.K20"));
            Assert.True(Archive.CheckFileNameFormat("0001a_01.csv"));
        }

        [Fact]
        public void UnknownParameterCodeIsReportedAsBadFormat()
        {
            // 0x09 is not an accepted parameter code; the message prints it in hex without a
            // leading zero.
            string path = K20File.Write(directory, "0001H_02.K20", 0x1C, 0x01, 0, "КАРАТ-306", "1",
                (0x0E, "Дата", new[] { First.ToOADate() }),
                (0x09, "?", new[] { 1.0 }));

            var error = Assert.ThrowsAny<Exception>(() => Archive.Get(path));
            Assert.Equal("Формат архива .k20 некорректен. Недопустимый код параметра 0x9", error.Message);
        }

        [Fact]
        public void ArchiveWithoutSerialNumberIsRejected()
        {
            // An empty serial is written as a zero length byte with no text.
            string path = K20File.Write(directory, "0001H_03.K20", 0x1C, 0x01, 0, "КАРАТ-306", "",
                (0x0E, "Дата", new[] { First.ToOADate() }));

            var error = Assert.ThrowsAny<Exception>(() => Archive.Get(path));
            Assert.Contains("Отсутствует серийный номер", error.Message);
        }
    }
}
