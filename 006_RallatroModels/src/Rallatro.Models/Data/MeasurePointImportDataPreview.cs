using System.Collections.Generic;
using Rallatro.Core;

namespace Rallatro.Data
{
    /// <summary>
    /// Информация о загружаемых данных
    /// </summary>
    public class MeasurePointImportDataPreview
    {
        /// <summary>
        /// Номер точки учета в структуре объекта мониторинга по оп
        /// </summary>
        public int MeasurePointNumber { get; set; }

        /// <summary>
        /// Полное название точки учета с адресом стояка ТТУ, в котором она размещается
        /// </summary>
        public string MeasurePointFullTitle { get; set; }

        /// <summary>
        /// Тип энергоресурса точки учета
        /// </summary>
        public ResourceKind ResourceKind { get; set; }

        /// <summary>
        /// Данные помесячного потребления
        /// </summary>
        public List<MeasurePointDataConsumptionRecord> MonthConsumption { get; set; }

        /// <summary>
        /// Данные по дням потребления
        /// </summary>
        public List<MeasurePointDataConsumptionRecord> DayConsumption { get; set; }

        /// <summary>
        /// Данные по часам потребления
        /// </summary>
        public List<MeasurePointDataConsumptionRecord> HourConsumption { get; set; }

        /// <summary>
        /// Данные мгновенного потребления
        /// </summary>
        public List<MeasurePointDataConsumptionRecord> CurrentConsumption { get; set; }

        /// <summary>
        /// Итоговые данные за период
        /// </summary>
        public List<MeasurePointDataTotalsRecord> Totals { get; set; }

        /// <summary>
        /// All five lists start empty rather than null. Callers can add records straight away, and
        /// a point with no data of some kind serializes as an empty list. A setter can still
        /// replace any list with null.
        /// </summary>
        public MeasurePointImportDataPreview()
        {
            MonthConsumption = new List<MeasurePointDataConsumptionRecord>();
            DayConsumption = new List<MeasurePointDataConsumptionRecord>();
            HourConsumption = new List<MeasurePointDataConsumptionRecord>();
            CurrentConsumption = new List<MeasurePointDataConsumptionRecord>();
            Totals = new List<MeasurePointDataTotalsRecord>();
        }

    }
}
