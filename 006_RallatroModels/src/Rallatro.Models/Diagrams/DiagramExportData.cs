/*
 * Export form of a diagram: title, type, visibility, view position, substrate size and vector
 * bytes, plus all its items grouped by kind.
 */
namespace Rallatro.Models.Diagrams
{
    public class DiagramExportData
    {
        public DiagramPositionParameters ViewPositionParameters { get; set; }

        public DiagramSubstrateSize SubstrateSize { get; set; }

        public byte[] VectorSubstrate { get; set; }

        public bool IsPublic { get; set; }

        public int? NodeNumber { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// Qualified by namespace because this file has no using directive for Rallatro.Diagrams.
        /// </summary>
        public Rallatro.Diagrams.DiagramType Type { get; set; }

        public DiagramItemsExportData DiagramItems { get; set; }
    }
}
