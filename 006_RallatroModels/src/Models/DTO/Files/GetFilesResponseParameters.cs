/*
 * Response listing file entries alongside an array of file tags.
 */
using Rallatro.Models;
using Rallatro.Models.Inventory.Files;

namespace Rallatro.Interop
{
    public class GetFilesResponseParameters
    {
        public FileDTO[] Files { get; set; }

        public FileTag[] Tags { get; set; }
    }
}
