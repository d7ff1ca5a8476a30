/*
 * Returns totals records with the units of their parameters. The constructor starts both lists
 * empty, so callers can add items without null checks.
 */
using System.Collections.Generic;
using Rallatro.Data;

namespace Rallatro.Interop {
    public class GetMeasurePointTotalsResponse {
        public List<MeasurePointDataTotalsRecord> Totals { get; set; }
        /// <summary>
        /// Требуемая единица для выбранных параметров.
        /// </summary>
        public List<DataParametersUnitPair> DataParametersUnit { get; set; }

        public GetMeasurePointTotalsResponse() {
            this.DataParametersUnit = new List<DataParametersUnitPair>();
            this.Totals = new List<MeasurePointDataTotalsRecord>();
        }
    }
}
