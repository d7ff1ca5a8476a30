using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Rallatro.Core;

namespace Rallatro.Models
{
    /// <summary>
    /// Predefined data types of protocol request and response.
    /// </summary>
    [Table("ProtocolType")]
    public class Protocol
    {
        /// <summary>
        /// Identifier that corresponds to protocol.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Unsigned byte that is sent within protocol packet.
        /// </summary>
        public byte Number { get; set; }

        /// <summary>
        /// Protocol name.
        /// </summary>
        [StringLength(50)]
        public string Title { get; set; }

        /// <summary>
        /// Identifier of <see cref="EquipmentModel"/> that protocol belongs to.
        /// </summary>
        public int EquipmentModelId { get; set; }

        /// <summary>
        /// Returns the string representation of the value of this instance.
        /// </summary>
        /// <returns>A string representation.</returns>
        public override string ToString()
        {
            // Returns Title as is. Title has neither a Required attribute nor a default, so this
            // can return null.
            return Title;
        }
    }
}
