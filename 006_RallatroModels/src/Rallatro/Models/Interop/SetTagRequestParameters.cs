/*
 * Request carrying a tag as raw bytes.
 */
using System.ComponentModel.DataAnnotations;

namespace Rallatro.Interop
{
    public class SetTagRequestParameters
    {
        public byte[] Tag { get; set; }
    }
}
