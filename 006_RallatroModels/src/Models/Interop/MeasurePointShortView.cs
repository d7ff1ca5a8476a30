/*
 * Flattens a measure point into a short view for listings. The constructor builds the display
 * title from an optional room title and copies the node's identifier, title and address. NodeTitle
 * and NodeAddress are get-only, so only the constructor can set them.
 */
#nullable enable

namespace Rallatro.Interop {
    public class MeasurePointShortView {
        public int NodeId { get; set; }
        public int MeasurePointId { get; set; }
        public string? Title { get; set; }
        public string NodeTitle { get; }
        public string NodeAddress { get; }

        public MeasurePointShortView(
            int measurePointId,
            string title,
            string? roomTitle,
            int nodeId,
            string nodeTitle,
            string nodeAddress) {
            this.MeasurePointId = measurePointId;
            // A null or empty room title leaves the title as given. Otherwise the two are joined,
            // so roomTitle "Room 5" and title "Heat" give "Room 5 - Heat".
            if (string.IsNullOrEmpty(roomTitle)) {
                this.Title = title;
            } else {
                this.Title = roomTitle + " - " + title;
            }
            this.NodeId = nodeId;
            this.NodeTitle = nodeTitle;
            this.NodeAddress = nodeAddress;
        }

    }
}
