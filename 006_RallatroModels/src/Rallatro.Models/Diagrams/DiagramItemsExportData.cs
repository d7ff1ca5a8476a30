/*
 * Gathers every kind of diagram item for export, one array per kind.
 */
using System;

namespace Rallatro.Models.Diagrams
{
    public class DiagramItemsExportData
    {
        /// <summary>
        /// Each list starts as Array.Empty, so a new instance exposes empty arrays rather than
        /// null, and callers can iterate without null checks unless a null is assigned later; the
        /// shared empty instance has zero length and cannot gain elements.
        /// </summary>
        public DiagramEllipse[] EllipsesList { get; set; } = Array.Empty<DiagramEllipse>();

        public DiagramLine[] LinesList { get; set; } = Array.Empty<DiagramLine>();

        public DiagramPicture[] PicturesList { get; set; } = Array.Empty<DiagramPicture>();

        public DiagramPolygon[] PolygonsList { get; set; } = Array.Empty<DiagramPolygon>();

        public DiagramPolyline[] PolylinesList { get; set; } = Array.Empty<DiagramPolyline>();

        public DiagramRectangle[] RectanglesList { get; set; } = Array.Empty<DiagramRectangle>();

        /// <summary>
        /// Only states, texts, fixed-size texts and nodes use export-specific types; the other
        /// lists hold the diagram item types directly.
        /// </summary>
        public DiagramStateExportObject[] StatesList { get; set; } = Array.Empty<DiagramStateExportObject>();

        public DiagramTextExportObject[] TextsList { get; set; } = Array.Empty<DiagramTextExportObject>();

        public DiagramFixedSizeTextExportObject[] FixedSizeTextList { get; set; } = Array.Empty<DiagramFixedSizeTextExportObject>();

        public DiagramNodeExportObject[] DiagramNodes { get; set; } = Array.Empty<DiagramNodeExportObject>();

        public DiagramButton[] ButtonsList { get; set; } = Array.Empty<DiagramButton>();

        public DiagramLink[] LinkList { get; set; } = Array.Empty<DiagramLink>();

        public DiagramFixedSizeLink[] FixedSizeLinkList { get; set; } = Array.Empty<DiagramFixedSizeLink>();
    }
}
