using System;
using Rallatro.Data;
using System.Collections.Generic;

namespace Rallatro.Models
{
    /// <summary>
    /// Содержит информацию о доступных данных точки учета.
    /// </summary>
    public class MeasurePointConsumptionDataInfo
    {
        /// <summary>
        /// Содержит информацию о данных в архивах точки учета.
        /// </summary>
        public Dictionary<DeviceDataType, ConsumptionDataInfo> Archives { get; set; }
    }

    /// <summary>
    /// First and last dates with data in one archive. Either date may be null.
    /// </summary>
    public class ConsumptionDataInfo
    {
        /// <summary>
        /// Последняя дата с данными в архиве.
        /// </summary>
        public DateTime? LastDate { get; set; }

        /// <summary>
        /// Первая дата с данными в архиве.
        /// </summary>
        public DateTime? FirstDate { get; set; }
    }
}
