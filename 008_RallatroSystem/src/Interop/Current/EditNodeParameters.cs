/*
 * Serializable request for editing a node. It carries an edit action, the node itself, and the
 * related collections the edit can change: suppliers, groups, connections, formulas, reports,
 * signaling, controllers, room counters, file flags and custom attributes. Equipment changes
 * travel as three separate lists: new objects, modified objects and the ids of deleted items.
 * MeasurePointOrder, HouseNorms and PublicFileParameters are small records nested inside this
 * request.
 */
using System;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class MeasurePointOrder
    {
        /// <summary>
        /// Pairs a measure point id with its position; the position is a byte, so it ranges from 0
        /// to 255.
        /// </summary>
        public int MeasurePointId;
        public byte Order;
    }

    [RallatroSerializable]
    public class HouseNorms
    {
        /// <summary>
        /// Every norm starts at zero, so any norm that is not set arrives as 0.
        /// </summary>
        public float ColdWater = 0;
        public float HotWater = 0;
        public float Heat = 0;
        public float Electricity = 0;
        public float Gas = 0;
    }

    [RallatroSerializable]
    public class EditNodeRequestParameters
    {
        public EditAction Action;

        public NodeObject Node;

        public HouseNorms HouseNorms;

        public bool AutoGenerateNumber;

        public NodeSupplierObject[] Suppliers;
        public ContractTemperatureObject ContractTemperature;
        public Int32[] NodeGroups;

        public ConnectionObject[] Connections { get; set; }

        public NodeBalanceFormulaObject[] Formulas;

        public NodeReportObject[] NodeReports;

        public DiagParam[] DiagParams;

        public MeasurePointOrder[] MeasurePointOrder;

		public NodeSignalingObject[] Signaling { get; set; }

        public NodeEquipmentObject[] NewEquipments;
        public NodeEquipmentObject[] ModifiedEquipments;
        public int[] DeletedEquipmentIds;

        public ControllerObject[] Controllers;

        public RoomCounter[] InstalledRoomCounters;

        public RoomCounter[] RemovedRoomCounters;

        /// <summary>
        /// For existing files only the public flag is sent, keyed by file id.
        /// </summary>
        public PublicFileParameters[] FileParameters;

        public NodeAttributeObject[] NodeCustomAttributes;
    }

    [RallatroSerializable]
    public class PublicFileParameters
    {
        public int Id;
        public bool PublicFile;
    }

}
