/*
 * Request payload for updating a file. Both the file itself and its tag names must be present to
 * pass validation.
 */
using System.ComponentModel.DataAnnotations;

namespace Rallatro.Models.ServerInterop.Inventory.Files
{
    public class UpdateFileRequestParameters
    {
        [Required]
        public File File { get; set; }

        [Required]
        public string[] Tags { get; set; }
    }
}
