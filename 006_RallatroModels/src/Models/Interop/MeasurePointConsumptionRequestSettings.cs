using Rallatro.Data;
using Rallatro.Models;

namespace Rallatro.Interop {
    /// <summary>
    /// DataTypes lists every requested archive type, but ElectricDataKind is a single value. All
    /// boolean flags default to false, so calculated parameters, absent records and the summary are
    /// left out unless the caller sets them.
    /// </summary>
    public class MeasurePointConsumptionRequestSettings {
        /// <summary>
        /// Требуемые типы данных потребления.
        /// </summary>
        public DeviceDataType[] DataTypes { get; set; }
        /// <summary>
        /// Требуемые кинды электрических данных.
        /// </summary>
        public ElectricDataKind ElectricDataKind { get; set; }
        /// <summary>
        /// Признак включения учета вычисляемых параметров в результат.
        /// </summary>
        public bool IncludeCalculated { get; set; }
        /// <summary>
        /// Признак включения отсутствующих записей архивных данных в результат.
        /// </summary>
        public bool IncludeAbsentRecords { get; set; }
        /// <summary>
        /// Признак включения данных о сводке по потреблению.
        /// </summary>
        public bool WithSummary { get; set; }
        /// <summary>
        /// Признак учета пользовательского расчетного периода при агрегации часовых данных.
        /// </summary>
        public bool ConsiderReportingDate { get; set; }
        /// <summary>
        /// Требуемая единица.
        /// </summary>
        public MeasurePointDataUnitsRequestType Units { get; set; }
    }

    /// <summary>
    /// Unlike the consumption settings, IncludeCalculated defaults to true here, so calculated
    /// parameters are included unless the caller clears the flag.
    /// </summary>
    public class MeasurePointTotalsRequestSettings {
        /// <summary>
        /// Требуемый кинд электрических данных.
        /// </summary>
        public ElectricDataKind ElectricDataKind { get; set; }
        /// <summary>
        /// Признак включения учета вычисляемых параметров в результат.
        /// </summary>
        public bool IncludeCalculated { get; set; } = true;
        /// <summary>
        /// Признак включения отсутствующих записей архивных данных в результат.
        /// </summary>
        public bool IncludeAbsentRecords { get; set; }
        /// <summary>
        /// Требуемая единица.
        /// </summary>
        public MeasurePointDataUnitsRequestType Units { get; set; }
    }
}
