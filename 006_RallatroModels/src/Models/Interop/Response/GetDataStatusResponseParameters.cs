#nullable enable
using System.Collections.Generic;
using Rallatro.Core;
using Rallatro.Data;
using Rallatro.Models;

namespace Rallatro.Interop {
    public class GetDataStatusResponseParameters {
        public EntityDataStatus MeasurePointsPollState;
        public EntityDataStatus ParentObjectsPollState;
    }

    /// <summary>
    /// Each archive array may be null independently of the others.
    /// </summary>
    public class GetDataStatusByMeasurePointResponseParameters {
        /// <summary>
        /// Статус сбора месячного архива по месяцам.
        /// </summary>
        public DataStatusPeriodRecord[]? MonthDataStatus { get; set; }
        /// <summary>
        /// Статус сбора суточного архива по дням.
        /// </summary>
        public DataStatusPeriodRecord[]? DayDataStatus { get; set; }
        /// <summary>
        /// Статус сбора часового архива по часам.
        /// </summary>
        public DataStatusPeriodRecord[]? HourDataStatus { get; set; }
    }

    public class DataStatusRow {
        public System.DateTime Date { get; set; }
        public DeviceDataType DataType { get; set; }
        /// <summary>
        /// Nullable, so a row may exist without a status.
        /// </summary>
        public DataStatus? Status { get; set; }
        /// <summary>
        /// Rows nest recursively through Inner. Null means the row has no children.
        /// </summary>
        public ICollection<DataStatusRow>? Inner { get; set; }
    }
}
