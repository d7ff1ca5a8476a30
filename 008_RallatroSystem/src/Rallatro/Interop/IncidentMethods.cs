/*
 * Holds one incident record as auto-properties with no logic: identifiers, type, three dates,
 * importance, a closed flag and several text fields.
 */
using System;
using Rallatro.Diag;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class IncidentObject
    {
        public int Id { get; set; }
        /// <summary>
        /// MeasurePointId, NodeId and ServicemanId are nullable, so an incident may carry none of
        /// them, and readers must check HasValue first.
        /// </summary>
        public Nullable<int> MeasurePointId { get; set; }
        public Nullable<int> NodeId { get; set; }
        public IncidentType IncidentType { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public DateTime DiagDate { get; set; }
        public IncidentImportance Importance { get; set; }
        public bool IsClosed { get; set; }
        public string Description { get; set; }
        public string Address { get; set; }
        public string EntityTitle { get; set; }
        public Nullable<int> ServicemanId { get; set; }
        public string ShortDesc { get; set; }
    };
}
