#nullable enable
using System;
using System.ComponentModel.DataAnnotations;

namespace Rallatro.Interop {
    /// <summary>
    /// Both channel values are validated to 0..1000000 inclusive. DateTime is optional and carries
    /// an offset.
    /// </summary>
    public class SetCounterTotalsRequestParameters {
        /// <summary>
        /// Дата и время показаний счётчика.
        /// </summary>
        public DateTimeOffset? DateTime { get; set; }
        /// <summary>
        /// Показания счётчика по 1 каналу.
        /// </summary>
        [Range(0, 1000000)]
        public double Value1 { get; set; }
        /// <summary>
        /// Показания счётчика по 2 каналу.
        /// </summary>
        [Range(0, 1000000)]
        public double Value2 { get; set; }
    }
}
