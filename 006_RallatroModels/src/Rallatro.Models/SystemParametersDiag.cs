/*
 * Groups diagnostics switches: a master flag, flags for day, hour and current data, and an integer
 * lifetime per incident type.
 */
using System.Collections.Generic;
using Rallatro.Diag;

namespace Rallatro.Models
{
    public class SystemParametersDiag
    {
        public bool DiagEnabled { get; set; }

        public bool DiagDayDataEnabled { get; set; }

        public bool DiagHourDataEnabled { get; set; }

        public bool DiagCurrentDataEnabled { get; set; }

        /// <summary>
        /// One integer per incident type; an incident type with no entry has no lifetime set here.
        /// </summary>
        public Dictionary<IncidentType, int> IncidentsLifeTime { get; set; }

        public string IncidentsLifeTimeSerialized { get; set; }
    }
}
