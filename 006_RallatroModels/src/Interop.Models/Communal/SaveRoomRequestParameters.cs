/*
 * Request body for saving a room. Room is required when validated, while the two arrays may be
 * left null.
 */
using Rallatro.Models;
using System.ComponentModel.DataAnnotations;

namespace Rallatro.Interop.Communal
{
    public class SaveRoomRequestParameters
    {
        [Required]
        public Room Room { get; set; }

        public RoomContractConsumption[] ContractConsumption { get; set; }

        public DiagParam[] DiagParams { get; set; }
    }
}
