/*
 * Room reply that bundles the room with its measure points, contract consumption and diagnostic
 * parameters.
 */
using Rallatro.Models;

namespace Rallatro.Interop
{
    public class GetRoomResponseParameters
    {
        public Room Room { get; set; }
        public MeasurePoint[] MeasurePoints { get; set; }
        public RoomContractConsumption[] ContractConsumption { get; set; }
        public DiagParam[] DiagParams { get; set; }
    }
}
