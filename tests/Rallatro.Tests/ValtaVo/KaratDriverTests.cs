/*
 * Checks how the two drivers turn a parameter name into a device cell code, with each driver
 * constructed from a null argument.
 */
using System;
using Rallatro.Plugins.ValtaVo;
using Xunit;

namespace Rallatro.Tests.ValtaVo
{
    public class KaratDriverTests
    {
        [Fact]
        public void KaratCellCodeIsChannelThenParameter()
        {
            var driver = new KaratDriver(null);

            Assert.Equal("00", driver.GetCellCode("E1"));
            Assert.Equal("23", driver.GetCellCode("T3"));
            Assert.Equal("87", driver.GetCellCode("C9"));
            // A name outside the letter-plus-channel form is returned unchanged.
            Assert.Equal("worktime2", driver.GetCellCode("worktime2"));
        }

        [Fact]
        public void KaratParameterWithoutCellIsRejected()
        {
            // A channel with no cell, such as 10, throws a plain Exception with this message.
            var error = Assert.Throws<Exception>(() => new KaratDriver(null).GetCellCode("E10"));
            Assert.Equal("Код ячейки для параметра E10 не найден.", error.Message);
        }

        [Fact]
        public void Karat307CellCodeIsParameterThenHexChannel()
        {
            var driver = new Karat307Driver(null);

            Assert.Equal("10", driver.GetCellCode("V1"));
            // The second character is hex: channel 1 gives 0 and channel 16 gives F, so V1 becomes
            // "10" and G16 becomes "2F".
            Assert.Equal("2F", driver.GetCellCode("G16"));
            Assert.Equal("E1", driver.GetCellCode("E1"));   // параметр без ячейки драйвера остается своим именем
        }
    }
}
