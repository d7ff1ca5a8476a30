/*
 * Request and response shapes for rooms: a save with an action and contract consumption rows, a
 * delete by identifier, and a get by identifier with flags for measure points, counters and
 * contract consumption.
 */
using System;
using Rallatro.Communal;
using Rallatro.Core;
using Rallatro.Events;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class SaveRoomRequestParameters
    {
        public EditAction Action;
        public RoomObject Room;
        public RoomContractConsumptionObject[] ContractConsumption;
    }

    /// <summary>
    /// The delete request and both get classes are internal, so only this assembly can build or
    /// read them, unlike the public save request.
    /// </summary>
    [RallatroSerializable]
    internal class DeleteRoomRequestParameters
    {
        public int Id;
        public bool Unconditional;
    }

    [RallatroSerializable]
    internal class GetRoomRequestParameters
    {
        public int Id;
        public bool GetMeasurePoints;
        public bool GetCounters;
        public bool GetContractConsumption;
    }

    [RallatroSerializable]
    internal class GetRoomResponseParameters
    {
        public RoomObject Room;
        /// <summary>
        /// Counters and EquipmentModels are separate arrays; a counter refers to its model through
        /// EquipmentModelId rather than holding the model itself.
        /// </summary>
        public NodeEquipmentObject[] Counters;
        public EquipmentModelObject[] EquipmentModels;
        public MeasurePointObject[] MeasurePoints;
        public RoomContractConsumptionObject[] ContractConsumption;
    }
}
