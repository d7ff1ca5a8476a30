/*
 * Node number with data parameter options per int key, plus options shared by all.
 */
using System.Collections.Generic;

namespace Rallatro.Models.Diagrams
{
    public class DiagramNodeNodeParametersExportObject
    {
        public int? NodeNumber { get; set; }

        public Dictionary<int, DiagramNodeDataParameterOption[]> MeasurePointDataParameters { get; set; }
        public DiagramNodeDataParameterOption[] CommonDataParameters { get; set; }
    }
}
