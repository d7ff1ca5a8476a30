/*
 * Export form of a fixed-size text item: shape points, lock flag, a data binding through
 * parameter, device data type, totals flag, signal id or measure point number, and several
 * appearances with conditional formatting.
 */
using System.Collections.Generic;
using Rallatro.Data;

namespace Rallatro.Models.Diagrams
{
    public class DiagramFixedSizeTextExportObject
    {
        public int Id { get; set; }

        public string UserEnteredText { get; set; }

        /// <summary>
        /// Coordinates are stored as key and value pairs of doubles.
        /// </summary>
        public KeyValuePair<double, double>[] Points { get; set; }

        public bool Locked { get; set; }

        /// <summary>
        /// The four appearances start as new objects and are non-null unless a null is assigned,
        /// while Points and ConditionalFormatting start as null.
        /// </summary>
        public DiagramItemObjectAppearanceText Appearance { get; set; } = new DiagramItemObjectAppearanceText();
        public DiagramItemObjectAppearanceText AppearanceSignalingIsSet { get; set; } = new DiagramItemObjectAppearanceText();
        public DiagramItemObjectAppearanceText AppearanceSignalingIsUnset { get; set; } = new DiagramItemObjectAppearanceText();

        public DiagramItemObjectAppearanceText AppearanceOperatingModeOutOfRange { get; set; } =
            new DiagramItemObjectAppearanceText();

        public DataParameter DataParameter { get; set; }

        public DeviceDataType DataType { get; set; }

        public bool IsTotals { get; set; }

        public bool IsDisplayedDateTime { get; set; }

        public int? NodeSignalId { get; set; }
        public int? MeasurePointNumber { get; set; }

        public DiagramTextObjectConditionalFormatting[] ConditionalFormatting { get; set; }

        
    }
}
