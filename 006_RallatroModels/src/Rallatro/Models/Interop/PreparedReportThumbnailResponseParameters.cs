/*
 * Holds a prepared report thumbnail as raw bytes.
 */
namespace Rallatro.Interop
{
    public class PreparedReportThumbnailResponseParameters
    {
        public byte[] Thumbnail { get; set; }
    }
}
