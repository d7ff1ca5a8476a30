/*
 * Serializable request and response for loading a node property form. The request gives an
 * optional node id and a form mode of create, edit or view. The response returns the reference
 * lists the form can offer, such as groups, reports, templates, suppliers, inspectors, equipment
 * models, poll ports and custom attributes. It also returns the node's own current values,
 * including norms, formulas, files, equipment, connections, signaling and controllers. Measure
 * points arrive as a DataTable rather than as an array of objects.
 */
using System;
using Rallatro.Serialization;
using Rallatro.Utils;
using System.Data;
using Rallatro.Core;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class GetNodePropertyFormDataRequestParameters
    {
        public int? Id;

        public PropertyFormMode Mode;

        /// <summary>
        /// The values are set explicitly, so reordering the members does not change their numbers;
        /// Create, being zero, is the default for a new request.
        /// </summary>
        public enum PropertyFormMode
        {
            Create = 0,
            Edit = 1,
            View = 2
        }
    }

    [RallatroSerializable]
    public class GetNodePropertyFormDataResponseParameters
    {
        public NodeGroupObject[] NodeGroupList;

        public ReportObject[] ReportList;

        public ReportTemplateObject[] ReportTemplateList;

        public SupplierObject[] SupplierList;
        
        public InspectorObject[] InspectorList;

        public DiagParam[] DefaultDiagParams;

        public float DefaultColdWaterTemp;

        public NodeObject Node;
        public HouseNorms HouseNorms;
        public string CustomerTitle;
        public string ServicemanName;
        public string ServiceCompanyTitle;
        public DataTable MeasurePoints;

        public Int32[] NodeGroups;

        public NodeBalanceFormulaObject[] BalanceFormulas;

        public DiagParam[] DiagParams;
        public NodeFileObject[] Files;
        public NodeSupplierObject[] NodeSuppliers;

        public NodeReportObject[] NodeReports;

        public NodeReportObject[] CommonAssignedReports;

        public RoomObject[] Rooms;

        public EquipmentModelObject[] EquipmentModels;

        public NodeEquipmentObject[] Equipment;

        public ConnectionObject[] Connections;

        public RoomCounter[] RoomCounter;

        public ContractTemperatureObject ContractTemperature;

        public AccountBaseObject[] Accounts;

		public NodeSignalingObject[] Signaling;

        public ControllerObject[] Controllers;
       
        public PollPortObject[] PollPorts;
        
        public NodeAttributeObject[] NodeAttributes;
        
        public CustomAttributeObject[] CustomAttributes;
    }
}
