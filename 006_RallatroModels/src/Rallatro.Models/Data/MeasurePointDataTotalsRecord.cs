using Rallatro.Core;
using Rallatro.Models.Data;

namespace Rallatro.Data
{
    /// <summary>
    /// Информация о точке учета и итогах потребления по ней
    /// </summary>
    public class MeasurePointDataTotalsRecord : TotalsRecord
    {
        public ResourceKind ResourceKind { get; set; }

        /// <summary>
        /// Set by whoever fills the record. Nothing here derives it from the totals.
        /// </summary>
        public bool IsEmpty { get; set; }
    }
}
