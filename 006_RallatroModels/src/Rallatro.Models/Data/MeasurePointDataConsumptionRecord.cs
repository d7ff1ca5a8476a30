using Rallatro.Models.Data;
using Rallatro.Core;

namespace Rallatro.Data
{
    /// <summary>
    /// Информация о точке учета и потреблении ЭР по ней
    /// </summary>
    public class MeasurePointDataConsumptionRecord : ConsumptionRecord
    {
        public ResourceKind ResourceKind { get; set; }

        /// <summary>
        /// Set by whoever fills the record. Nothing here derives it from the values.
        /// </summary>
        public bool IsEmpty { get; set; }
    }
}
