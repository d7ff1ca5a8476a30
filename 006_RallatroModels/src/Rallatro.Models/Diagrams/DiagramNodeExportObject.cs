/*
 * Export form of a node item on a diagram, with points, lock flag, data type, table size,
 * appearance, formatting, node parameters and a format string.
 */
using System.Collections.Generic;
using Rallatro.Data;

namespace Rallatro.Models.Diagrams
{
    public class DiagramNodeExportObject
    {
        public int Id { get; set; }

        public KeyValuePair<double, double>[] Points { get; set; }

        public bool Locked { get; set; }
        /// <summary>
        /// Unless set, the data type is PowerProfile and MaxTableSize is 1000.
        /// </summary>
        public DeviceDataType DataType { get; set; } = DeviceDataType.PowerProfile;
        public int MaxTableSize { get; set; } = 1000;
        public DiagramItemObjectAppearanceText Appearance { get; set; } = new DiagramItemObjectAppearanceText();
        public DiagramTextObjectConditionalFormatting[] ConditionalFormatting { get; set; }

        public DiagramNodeNodeParametersExportObject NodeParameters { get; set; }
        public string StringFormat { get; set; }
    }
}
