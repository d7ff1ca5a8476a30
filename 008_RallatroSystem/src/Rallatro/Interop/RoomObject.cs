/*
 * Holds one room's data: account number, owning house identifier, resident and room counts, area,
 * type, one contract value per resource and one flag per utility system.
 */
using Rallatro.Communal;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class RoomObject
    {
        public int Id { get; set; }
        public string PersonalAccountNumber { get; set; }
        public int HouseId { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// ResidentCount and RoomCount are bytes limited to 0 through 255, while FloorNumber is a
        /// short and so also allows negative values.
        /// </summary>
        public byte ResidentCount { get; set; }
        public float Area { get; set; }
        public RoomType Type { get; set; }
        public RoomContractConsumptionType ContractConsumptionType { get; set; }
        public string Address { get; set; }
        public float ContractHotWater { get; set; }
        public float ContractColdWater { get; set; }
        public float ContractGas { get; set; }
        public float ContractElectricity { get; set; }
        public float ContractHeat { get; set; }
        public bool HasHeatSystem { get; set; }
        public bool HasHotWaterSystem { get; set; }
        public bool HasColdWaterSystem { get; set; }
        public bool HasGasSystem { get; set; }
        public bool HasElectricitySystem { get; set; }
        public bool HasSteamSystem { get; set; }
        public byte RoomCount { get; set; }
        public short FloorNumber { get; set; }

        /// <summary>
        /// Returning Title lets lists and formatting show the room by its title.
        /// </summary>
        public override string ToString()
        {
            return Title;
        }
    };
}
