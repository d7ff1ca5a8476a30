/*
 * Partial node update: a comment of at most 1000 characters (empty by default), and summer and
 * winter cold water temperatures validated to the range 0 to 50.
 */
#nullable enable
using System.ComponentModel.DataAnnotations;

namespace Rallatro.Interop {
    public class PatchNodeRequest {
        [StringLength(1000)]
        public string Comment { get; set; } = string.Empty;
        [Range (0, 50)]
        public float ColdWaterSummerTemp { get; set; }
        [Range (0, 50)]
        public float ColdWaterWinterTemp { get; set; }

    }
}
