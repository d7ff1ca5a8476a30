/*
 * Each test runs the program's /auto mode with a port and model name, then maps the exit code to a
 * ModemAutoTuneResultCode. Fake modem options set a SIM state, a registration status or a failing
 * command to reach each outcome. The output is checked for the commands sent, which are shown
 * after ">>  ".
 */
using Rallatro.Tools.ModemTune;
using Xunit;

namespace Rallatro.Tests.ModemTune
{
    /// <summary>
    /// Режим /auto программы ModemTune против поддельного модема: код завершения - результат настройки.
    /// </summary>
    public class ModemAutoTunerTests
    {
        [Fact]
        public void Auto_FindsAndTunesModem_ExitsWithSuccess()
        {
            using (var modem = new FakeModem())
            {
                // The model name is quoted because it contains a space.
                int code = FakeModem.RunModemTune($"/auto {modem.PortName} \"SIMCom SIM900\"", out string output);

                Assert.Equal((int)ModemAutoTuneResultCode.Success, code);
                Assert.Contains(">>  AT+CBST=7,0,1", output);
                Assert.Contains(">>  AT&W", output);
                Assert.Contains("Настройка модема успешно завершена.", output);
            }
        }

        [Fact]
        public void Auto_UnknownModel_ExitsWithUnknownModemModel()
        {
            // /dev/null is no modem, so the expected code comes from the model name alone.
            int code = FakeModem.RunModemTune("/auto /dev/null \"Nokia 3310\"", out string output);

            Assert.Equal((int)ModemAutoTuneResultCode.UnknownModemModel, code);
            Assert.Contains("Nokia 3310", output);
        }

        [Fact]
        public void Auto_PortDoesNotExist_ExitsWithFindError()
        {
            // The device does not exist, so the modem is not found at all.
            int code = FakeModem.RunModemTune("/auto /dev/ttyRallatroNone \"SIMCom SIM900\"", out _);

            Assert.Equal((int)ModemAutoTuneResultCode.FindError, code);
        }

        [Fact]
        public void Auto_NoSimCard_ExitsWithSimCardNotInserted()
        {
            // The fake modem reports no SIM card.
            using (var modem = new FakeModem("--sim", "absent"))
            {
                int code = FakeModem.RunModemTune($"/auto {modem.PortName} \"SIMCom SIM900\"", out string output);

                Assert.Equal((int)ModemAutoTuneResultCode.SimCardNotInserted, code);
                // AT&F is never sent, so tuning stops before any setting is changed.
                Assert.DoesNotContain(">>  AT&F", output);
            }
        }

        [Fact]
        public void Auto_SimPin_NoWindowToEnterIt_ExitsWithModemIsNotRegistered()
        {
            // The SIM asks for a PIN, and /auto mode offers no way to enter it.
            using (var modem = new FakeModem("--sim", "pin"))
            {
                int code = FakeModem.RunModemTune($"/auto {modem.PortName} \"SIMCom SIM900\"", out string output);

                Assert.Equal((int)ModemAutoTuneResultCode.ModemIsNotRegisteredInTheNetwork, code);
                Assert.Contains("необходимо ввести PIN-код", output);
            }
        }

        [Fact]
        public void Auto_NotRegisteredInNetwork_ExitsWithModemIsNotRegistered()
        {
            // The fake modem answers +CREG with stat 2, which the parser treats as not registered.
            using (var modem = new FakeModem("--creg", "2"))
            {
                int code = FakeModem.RunModemTune($"/auto {modem.PortName} \"SIMCom SIM900\"", out _);

                Assert.Equal((int)ModemAutoTuneResultCode.ModemIsNotRegisteredInTheNetwork, code);
            }
        }
    
        [Fact]
        public void Auto_CommandFails_ExitsWithTuneError()
        {
            // The fake modem answers this one command with an error, so tuning stops with
            // TuneError.
            using (var modem = new FakeModem("--fail", "AT+CSCLK=0"))
            {
                int code = FakeModem.RunModemTune($"/auto {modem.PortName} \"SIMCom SIM900\"", out _);

                Assert.Equal((int)ModemAutoTuneResultCode.TuneError, code);
            }
        }
    }
}
