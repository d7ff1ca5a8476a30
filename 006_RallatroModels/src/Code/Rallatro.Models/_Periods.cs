/*
 * Describes data status over time: EntityDataStatus maps int keys to arrays of DataStatusPeriod,
 * each spanning two integer time marks with a status and a weight, bounded by a date range.
 */
using Rallatro.Data;
using Rallatro.Models.Annotations;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Rallatro.Models
{
    /// <summary>
    /// Интервал статуса данных по времени
    /// </summary>
    public class DataStatusPeriod
    {
        public int StartTimeMark { get; set; }

        public int EndTimeMark { get; set; }

        public DataStatus DataStatus { get; set; }

        public double Weight { get; set; }
    }

    /// <summary>
    /// Статус данных по точке учета
    /// </summary>
    public class EntityDataStatus
    {
        /// <summary>
        /// This has no initializer, so it stays null until it is assigned.
        /// </summary>
        public Dictionary<int, DataStatusPeriod[]> PollStateInfoList { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }
    }
}
