using System;
using System.Collections.Generic;
using Rallatro.Data;

namespace Rallatro.Models.Data
{
    /// <summary>
    /// Same shape as ConsumptionRecord but uses TotalsRecordAttributes. The collections start
    /// empty, not null, until a setter assigns null.
    /// </summary>
    public class TotalsRecord
    {
        /// <summary>
        ///     Дата и время показаний.
        /// </summary>
        public DateTime DateTime { get; set; }

        /// <summary>
        ///     Атрибуты записи.
        /// </summary>
        public TotalsRecordAttributes[] Attributes { get; set; } = Array.Empty<TotalsRecordAttributes>();

        /// <summary>
        ///     Значения с включением суммарного значения.
        /// </summary>
        public List<DataParameterValue> Values { get; set; } = new List<DataParameterValue>();
    }
}
