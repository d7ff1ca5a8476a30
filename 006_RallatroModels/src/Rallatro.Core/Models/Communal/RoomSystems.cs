/*
 * Per-room flags, keyed by RoomId, that mark which of seven supply systems the room has.
 */
namespace Rallatro.Communal
{
    public class RoomSystems
    {
        public int RoomId { get; set; }

        public bool HasHeatSystem { get; set; }

        public bool HasHotWaterSystem { get; set; }

        public bool HasColdWaterSystem { get; set; }

        public bool HasGasSystem { get; set; }

        public bool HasElectricitySystem { get; set; }

        public bool HasSteamSystem { get; set; }

        public bool HasSewageSystem { get; set; }
    }
}
