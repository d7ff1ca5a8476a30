/*
 * Tests the parsing of AT modem answers. Result codes must match whole lines, so lines split on CR
 * or CRLF count and substrings do not. Other checks cover trimming echo and result code from a
 * reply, and reading SIM state, network registration, operator name and signal quality from +CPIN,
 * +CREG, +COPS and +CSQ replies.
 */
using Rallatro.Tools.ModemTune;
using Xunit;

namespace Rallatro.Tests.ModemTune
{
    public class CommandResponseParserTests
    {
        [Fact]
        public void ContainsResultCode_MatchesWholeLinesOnly()
        {
            Assert.True(CommandResponseParser.ContainsResultCode("ATQ0\r\r\nOK\r\n", "OK"));
            // A bare CR also ends a line, so the numeric result code 0 is found.
            Assert.True(CommandResponseParser.ContainsResultCode("ATQ0\r0\r", "0"));
            // The echoed command is a line too and can be matched.
            Assert.True(CommandResponseParser.ContainsResultCode("AT+CSQ\r\r\n+CSQ: 20,0\r\n", "AT+CSQ"));
            // ERROR appears only inside "+CME ERROR: 10", not as a line of its own.
            Assert.False(CommandResponseParser.ContainsResultCode("\r\n+CME ERROR: 10\r\n", "ERROR"));
            // 0 inside "+CSQ: 20,0" is not a whole line.
            Assert.False(CommandResponseParser.ContainsResultCode("\r\n+CSQ: 20,0\r\n", "0"));
            Assert.False(CommandResponseParser.ContainsResultCode("", "OK"));
        }

        [Fact]
        public void TrimResponse_DropsEchoBlankLinesAndResultCode()
        {
            // The echo, blank lines and the final OK are removed, leaving only the model line.
            Assert.Equal("SIMCOM_SIM900", CommandResponseParser.TrimResponse("AT+CGMM\r\r\nSIMCOM_SIM900\r\n\r\nOK\r\n", "AT+CGMM"));
        }

        [Fact]
        public void ParseCpin_ReturnsSimState()
        {
            Assert.Equal("READY", CommandResponseParser.ParseCpin("\r\n+CPIN: READY\r\n\r\nOK\r\n"));
            Assert.Equal("SIM PIN", CommandResponseParser.ParseCpin("\r\n+CPIN: SIM PIN\r\n\r\nOK\r\n"));
            // An error reply gives an empty string, not null.
            Assert.Equal("", CommandResponseParser.ParseCpin("\r\n+CME ERROR: 10\r\n"));
        }

        [Fact]
        public void ParseCreg_HomeAndRoamingAreRegistered()
        {
            // In 3GPP TS 27.007, stat 1 is home network and 5 is roaming, so both count as
            // registered.
            Assert.True(CommandResponseParser.ParseCreg("\r\n+CREG: 0,1\r\n\r\nOK\r\n"));
            Assert.True(CommandResponseParser.ParseCreg("\r\n+CREG: 0,5\r\n\r\nOK\r\n"));
            // Stat 2 means searching and not registered.
            Assert.False(CommandResponseParser.ParseCreg("\r\n+CREG: 0,2\r\n\r\nOK\r\n"));
            Assert.False(CommandResponseParser.ParseCreg("\r\nERROR\r\n"));
        }

        [Fact]
        public void ParseAtCops_ReturnsOperatorOrEmptyWhenNoneSelected()
        {
            Assert.Equal("MegaFon", CommandResponseParser.ParseAtCops("\r\n+COPS: 0,0,\"MegaFon\"\r\n\r\nOK\r\n"));
            // A reply with only a mode and no operator field gives an empty name.
            Assert.Equal("", CommandResponseParser.ParseAtCops("\r\n+COPS: 0\r\n\r\nOK\r\n"));
        }

        [Fact]
        public void ParseSignalQualityAnswer_ConvertsRssiAndTreats99AsUnknown()
        {
            GsmSignal signal = CommandResponseParser.ParseSignalQualityAnswer("\r\n+CSQ: 20,0\r\n\r\nOK\r\n");
            Assert.Equal(20f, signal.Level);
            // Per TS 27.007 the level is -113 + 2 × rssi, so rssi 20 gives -73 dBm.
            Assert.Equal(-73f, signal.dBmLevel);
            Assert.Equal("-73 dBm (64%)", signal.ToString());

            // 99 means unknown: the percentage is 0 and the dBm value falls to the -113 floor.
            GsmSignal unknown = CommandResponseParser.ParseSignalQualityAnswer("\r\n+CSQ: 99,99\r\n\r\nOK\r\n");
            Assert.Equal(0f, unknown.PersentLevel);
            Assert.Equal(-113f, unknown.dBmLevel);
        }
    }
}
