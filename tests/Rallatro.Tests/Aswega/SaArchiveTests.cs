/*
 * Checks the decoding of one 64-byte daily archive block into a dated record. A BCD date sits in
 * bytes 1 to 3, and four-byte numbers sit at fixed offsets: E at 4, T1 at 16, T2 at 20, T3 at 24
 * and work time at 56. The second test checks that a date byte that is not valid BCD is refused.
 */
using System;
using Rallatro.Plugins.AswegaAdapter;
using Xunit;

namespace Rallatro.Tests.Aswega
{
    public class SaArchiveTests
    {
        // Число в формате СА-94/2: байт порядка (смещение 129), знак со старшими битами мантиссы, два младших байта мантиссы.
        static byte[] Sa(byte exponent, byte signAndHigh, byte middle = 0, byte low = 0) => new[] { exponent, signAndHigh, middle, low };

        [Fact]
        public void DayBlockIsDecodedIntoDateAndValues()
        {
            var block = new byte[64];
            block[1] = 0x15; block[2] = 0x03; block[3] = 0x24;        // 15.03.24 в BCD
            // Read with an implied leading 1, 0x81 gives exponent 129-129=0 and 0x40 gives
            // fraction 0.5, so 1.5 × 2^0 = 1.5; the top bit of the second byte is the sign, as
            // 0x80 shows for T1.
            Sa(0x81, 0x40).CopyTo(block, 4);                            // E = 1.5
            Sa(0x82, 0x80).CopyTo(block, 16);                           // T1 = -2
            Sa(0x87, 0x28).CopyTo(block, 20);                           // T2 = 84
            // An exponent byte of zero stands for the value 0, whatever the mantissa.
            Sa(0x00, 0x00).CopyTo(block, 24);                           // T3 = 0
            // Exponent 0x8A is 2^9; middle byte 0x20 adds 32/32768 = 1/1024, so (1 + 1/1024) × 512
            // = 512.5.
            Sa(0x8A, 0x00, 0x20).CopyTo(block, 56);                     // Трабч = 512.5

            var records = SaArchive.GetArchive(block).GetDataForImport();

            var record = Assert.Single(records);
            Assert.Equal(new DateTime(2024, 3, 15), record.DateTime);
            Assert.Equal(1.5f, record.E);
            Assert.Equal(-2f, record.T1);
            Assert.Equal(84f, record.T2);
            Assert.Equal(0f, record.T3);
            Assert.Equal(512.5f, record.WorkTime);
        }

        [Fact]
        public void DateThatIsNotBcdIsRejected()
        {
            var block = new byte[64];
            // 0x1A has low nibble A, which is not a decimal digit, so the day is not BCD.
            block[1] = 0x1A; block[2] = 0x03; block[3] = 0x24;

            var error = Assert.Throws<Exception>(() => SaArchive.GetArchive(block));
            Assert.Contains("BCD", error.Message);
        }
    }
}
