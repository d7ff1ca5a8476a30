/*
 * Export form of a state item: id, points, lock flag, optional measure point number.
 */
using System.Collections.Generic;

namespace Rallatro.Models.Diagrams
{
    public class DiagramStateExportObject
    {
        public int Id { get; set; }

        public KeyValuePair<double, double>[] Points { get; set; }

        public bool Locked { get; set; }

        public int? MeasurePointNumber { get; set; }
    }
}
