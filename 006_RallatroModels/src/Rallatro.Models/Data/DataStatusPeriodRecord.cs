using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Rallatro.Data
{
    /// <summary>
    /// Период непрерывного типа данных
    /// </summary>
    public class DataStatusPeriodRecord
    {
        /// <summary>
        /// Идентификатор точки учета
        /// </summary>
        public int MeasurePointId { get; set; }

        /// <summary>
        /// Тип данных
        /// </summary>
        [Column("DeviceDataType")]
        public DeviceDataType DataType { get; set; }

        /// <summary>
        /// Дата начала периода
        /// </summary>
        public DateTime StartDate { get; set; }

        /// <summary>
        /// Дата окончания периода
        /// </summary>
        public DateTime EndDate { get; set; }

        /// <summary>
        /// Статус данных
        /// </summary>
        public DataStatus DataStatus { get; set; }
    }
}
