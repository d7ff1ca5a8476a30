using System;

namespace Rallatro.Models
{
    /// <summary>
    /// Retention for one kind of data. Current is Int16, while Month, Day and Hour are bytes, so
    /// each of those is capped at 255.
    /// </summary>
    public class SystemParametersStorageDataTime
    {      
        /// <summary>
        /// Кол-во хранимых этапов расчета для текущих данных (часовых или суточных, подбираются автоматически)
        /// </summary>
        public Int16 Current { get; set; }

        /// <summary>
        /// Кол-во хранимых месяцев (месячные данные наращиваются автоматически)
        /// </summary>
        public byte Month { get; set; }

        /// <summary>
        /// Кол-во хранимых дней (дневные данные наращиваются автоматически)
        /// </summary>
        public byte Day { get; set; }

        /// <summary>
        /// Кол-во хранимых часов (часовые данные наращиваются автоматически)
        /// </summary>
        public byte Hour { get; set; }
    }
}
