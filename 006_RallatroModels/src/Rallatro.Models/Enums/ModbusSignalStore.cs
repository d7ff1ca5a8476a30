namespace Rallatro.Interop
{
    /// <summary>
    /// Где хранится сигнал Modbus.
    /// </summary>
    public enum ModbusSignalStore
    {
        /// <summary>
        /// Регистр флагов (coil).
        /// </summary>
        Coil = 0,

        /// <summary>
        /// Дискретный вход.
        /// </summary>
        DiscreteInput = 1,

        /// <summary>
        /// Входной регистр.
        /// </summary>
        InputRegister = 2,

        /// <summary>
        /// Регистр хранения.
        /// </summary>
        HoldingRegister = 3,
    }
}
