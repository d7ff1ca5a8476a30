namespace Rallatro.Interop
{
    /// <summary>
    /// The defaults keep device and measure point logging on when a poll starts.
    /// </summary>
    public class PollServiceOptions
    {
        /// <summary>
        /// Определяет, логировать ли устройства и их узлы учета при старте опроса
        /// </summary>
        public bool LogDeviceMeasurePoints { get; set; } = true;
    }
}
