/*
 * Node reference used in file listings, shown as its title with an optional address.
 */
namespace Rallatro.Interop
{
    public class NodeFileInfo
    {
        public int NodeId { get; set; }

        public string Title { get; set; }

        public string Address { get; set; }

        public override string ToString()
        {
            // Title "T" with Address "A" gives "T (A)"; a null or empty Address gives just "T".
            return string.IsNullOrEmpty(Address) ? Title : Title + " (" + Address + ")";
        }
    }
}
