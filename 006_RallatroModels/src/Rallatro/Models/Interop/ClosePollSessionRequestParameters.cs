using System.Collections.Generic;
using Rallatro.Core;
using Rallatro.Models;
using Rallatro.Poll;

namespace Rallatro.Interop
{
    /// <summary>
    /// Everything a poll session hands back when it closes: the result code, traffic, the collected
    /// data, timing and the session dump.
    /// </summary>
    public class ClosePollSessionRequestParameters
    {
        public PollError ResultCode { get; set; }
        /// <summary>
        /// The byte counters are uint, so each direction is capped at uint.MaxValue (about 4 GiB)
        /// per session.
        /// </summary>
        public uint BytesReceived { get; set; }
        public uint BytesSent { get; set; }

        /// <summary>
        /// Результат измерений.
        /// </summary>
        public MeasurePointPollDataObject[] Consumption { get; set; }

        /// <summary>
        /// Результат измерений итогов
        /// </summary>
        public MeasurePointPollDataObject[] Totals { get; set; }

        /// <summary>
        /// Результат чтения установок
        /// </summary>
        public DeviceConfigParameterValue[] Settings { get; set; }

        /// <summary>
        /// События
        /// </summary>
        public DeviceEventObject[] DeviceEvents { get; set; }

        /// <summary>
        /// Ошибки
        /// </summary>
        public DeviceErrorObject[] DeviceErrors { get; set; }

        /// <summary>
        /// Результат измерений мощности.
        /// </summary>
        public MeasurePointPowerDataObject[] Power { get; set; }

        /// <summary>
        /// Время, затраченное на дозвон, не может быть отрицательным
        /// </summary>
        public uint DialTime { get; set; }

        /// <summary>
        /// Время выхода на связь, не может быть отрицательным
        /// </summary>
        public uint SessionConnectionTime { get; set; }

        /// <summary>
        /// Дамп сессии
        /// </summary>
        public ICollection<PollSessionDumpRecord> Dump { get; set; }
    }
}
