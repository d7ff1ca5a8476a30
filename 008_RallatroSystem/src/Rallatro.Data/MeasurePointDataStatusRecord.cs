using System;

namespace Rallatro.Data
{
    /// <summary>
    /// Представляет состояние данных точки учета за период.
    /// </summary>
    public class MeasurePointDataStatusRecord
    {
        /// <summary>
        /// Возвращает тип данных.
        /// </summary>
        public DeviceDataType DataType { get; }

        /// <summary>
        /// Возвращает начало периода.
        /// </summary>
        public DateTime StartDate { get; }

        /// <summary>
        /// Возвращает окончание периода.
        /// </summary>
        public DateTime EndDate { get; }

        /// <summary>
        /// Возвращает состояние данных за период.
        /// </summary>
        public DataStatus DataStatus { get; }

        internal MeasurePointDataStatusRecord(DeviceDataType dataType, DateTime startDate, DateTime endDate, DataStatus dataStatus)
        {
            DataType = dataType;
            StartDate = startDate;
            EndDate = endDate;
            DataStatus = dataStatus;
        }
    }
}
