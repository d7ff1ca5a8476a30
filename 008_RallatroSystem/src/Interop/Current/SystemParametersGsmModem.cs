using Rallatro.Serialization;
using Rallatro.Core;

namespace Rallatro.Interop
{
    /// <summary>
    /// Contains an information about optional
    /// gsm modem connected to server, configuration 
    /// parameters.
    /// </summary>
    [RallatroSerializable]
    public class SystemParametersGsmModem
    {
        /// <summary>
        /// Starts disabled even though a port, a baud rate and a flow control default are set.
        /// </summary>
        public bool IsEnabled;

        public byte ComPortNumber = 1;
        public int BaudRate = 9600;

        public FlowControl FlowControl = FlowControl.Off;
    }
}
