namespace Rallatro.Poll
{
    /// <summary>
    /// Setters are internal, so results are filled only inside this assembly. Derived types add the
    /// data returned by a particular command.
    /// </summary>
    public class PollPortCommandResult
    {
        /// <summary>
        /// Признак того, что команда была выполнена успешно.
        /// </summary>
        public bool Success { get; internal set; }
        /// <summary>
        /// Причина ошибки.
        /// </summary>
        public string ErrorReason { get; internal set; }
    }

    /// <summary>
    /// Carries the signal level in three scales: the 0-99 CSQ value, dBm and percent.
    /// </summary>
    public class SignalLevelCommandResult : PollPortCommandResult
    {
        /// <summary>
        /// Уровень сигнала (0-99).
        /// </summary>
        public int LevelCsq { get; internal set; }
        /// <summary>
        /// Уровень сигнала в дБ.
        /// </summary>
        public int LevelDbm { get; internal set; }
        /// <summary>
        /// Уровень сигнала в процентах 0-100.
        /// </summary>
        public float LevelPercent { get; internal set; }
    }

    public class AtCommandResult : PollPortCommandResult
    {
        /// <summary>
        /// Ответ модема.
        /// </summary>
        public string ModemResponse { get; internal set; }
    }
}
