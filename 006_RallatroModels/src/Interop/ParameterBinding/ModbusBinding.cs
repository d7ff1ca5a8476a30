namespace Rallatro.Interop
{
    /// <summary>
    /// Привязка регистровой модели и сигнализации к модбас.
    /// </summary>
    public class ModbusBinding
    {
        /// <summary>
        /// Привязки регистровой модели.
        /// </summary>
        public ModbusParameterBinding[] Parameters { get; set;  }
        /// <summary>
        /// Привязки сигнализации.
        /// </summary>
        public ModbusSignalBinding[] Signaling { get; set; }
    }
}
