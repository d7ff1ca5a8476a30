using System.Collections.Generic;
using Rallatro.Data;

namespace Rallatro.Interop {
    public class GetMeasurePointConsumptionResponse {
        public PressureType PressureType { get; set; }
        /// <summary>
        /// Сводка по потреблению по месяцам.
        /// </summary>
        public List<MeasurePointDataConsumptionRecord> MonthConsumption { get; set; }
        /// <summary>
        /// Сводка по потреблению по дням.
        /// </summary>
        public List<MeasurePointDataConsumptionRecord> DayConsumption { get; set; }
        /// <summary>
        /// Сводка по потреблению за почасовой период.
        /// </summary>
        public List<MeasurePointDataConsumptionRecord> HourConsumption { get; set; }
        /// <summary>
        /// Сводка по текущему потреблению.
        /// </summary>
        public List<MeasurePointDataConsumptionRecord> CurrentConsumption { get; set; }
        /// <summary>
        /// Требуемая единица для выбранных параметров.
        /// </summary>
        public List<DataParametersUnitPair> DataParametersUnit { get; set; }
        public ConsumptionSummaryResponse? Summary { get; set; }

        /// <summary>
        /// All lists start empty, so they are never null unless reassigned. Summary stays null and
        /// PressureType keeps its default until set.
        /// </summary>
        public GetMeasurePointConsumptionResponse() {
            this.MonthConsumption = new List<MeasurePointDataConsumptionRecord>();
            this.DayConsumption = new List<MeasurePointDataConsumptionRecord>();
            this.HourConsumption = new List<MeasurePointDataConsumptionRecord>();
            this.CurrentConsumption = new List<MeasurePointDataConsumptionRecord>();
            this.DataParametersUnit = new List<DataParametersUnitPair>();
        }
    }
}
