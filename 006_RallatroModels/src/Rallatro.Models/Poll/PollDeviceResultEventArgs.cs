using Rallatro.Core;
using Rallatro.Models.Annotations;

namespace Rallatro.Poll
{
    public class PollDeviceResultEventArgs : DevicePollEventArgs
    {
        /// <summary>
        /// Результат опроса
        /// </summary>
        public PollError PollResult { get; set; }

        /// <summary>
        /// Количество ошибок, возникших в процессе опроса
        /// </summary>
        public int PollErrorCount { get; set; }
    }

    /// <summary>
    /// Считано включение-отключение реле нагрузки
    /// </summary>
    public class ElectricLoadStateEventArgs : DevicePollEventArgs
    {
        /// <summary>
        /// Sets the event code at construction, so a producer cannot forget it and handlers can
        /// switch on EventCode. An object initializer can still overwrite it.
        /// </summary>
        public ElectricLoadStateEventArgs()
        {
            EventCode = PollEventCode.ElectricLoadState;
        }

        /// <summary>
        /// Включение-отключение реле нагрузки
        /// </summary>
        public ElectricLoadControl LoadControl { get; set; }
    }
}
