namespace Rallatro.Interop
{
    /// <summary>
    /// Команда GSM-модему порта опроса.
    /// </summary>
    public enum GsmModemCommand
    {
        /// <summary>
        /// Перезагрузка модема.
        /// </summary>
        Reboot = 0,

        /// <summary>
        /// Запрос уровня сигнала.
        /// </summary>
        SignalLevel = 1,
    }
}
