namespace Rallatro.Common
{
    /// <summary>
    ///     Режимы ручного запуска опроса.
    /// </summary>
    public enum PollManualStartMode
    {
        /// <summary>
        ///     Стандартный запуск с проверкой всех необходимых параметров и условий.
        /// </summary>
        Normal,

        /// <summary>
        ///     Принудительный запуск независимо от проверок.
        /// </summary>
        Force,

        /// <summary>
        ///     Встать в очередь в случае невозможности запуска.
        /// </summary>
        Enqueue,

        /// <summary>
        ///     Опрос устройства, которое уже на связи.
        /// </summary>
        DeviceAlreadyConnected
    }
}
