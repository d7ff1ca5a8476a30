using System;
using System.Collections.Generic;
using Rallatro.Data;

namespace Rallatro.Models.Data
{
    /// <summary>
    /// The attributes array and the values list start empty, not null, so a new record can be
    /// iterated at once. Setters can still assign null.
    /// </summary>
    public class ConsumptionRecord
    {
        /// <summary>
        ///     Дата и время показаний.
        /// </summary>
        public DateTime DateTime { get; set; }

        /// <summary>
        ///     Атрибуты записи.
        /// </summary>
        public ConsumptionRecordAttributes[] Attributes { get; set; } = Array.Empty<ConsumptionRecordAttributes>();

        /// <summary>
        ///     Значения с включением суммарного значения.
        /// </summary>
        public List<DataParameterValue> Values { get; set; } = new List<DataParameterValue>();
    }
}
