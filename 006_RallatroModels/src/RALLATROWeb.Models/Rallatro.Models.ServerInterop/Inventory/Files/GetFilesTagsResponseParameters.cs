/*
 * Response payload that returns file tags and, separately, the file-to-tag link records for those
 * files.
 */
using Rallatro.Models.Inventory.Files;

namespace Rallatro.Models.ServerInterop.Inventory.Files
{
    public class GetFilesTagsResponseParameters
    {
        public FileTag[] Tags { get; set; }

        public FileFileTag[] FilesTags { get; set; }
    }
}
