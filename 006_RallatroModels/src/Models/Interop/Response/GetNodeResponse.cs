/*
 * Full detail for one node. The node and its measure points are required. Related entities are
 * optional: customer, serviceman, service company, suppliers, groups, balance formulas,
 * diagnostics, reports, equipment, connections, signaling, rooms, territory, contract temperature
 * and custom attributes.
 */
#nullable enable
using System.Collections.Generic;
using Rallatro.Models;

namespace Rallatro.Interop {
    public class GetNodeResponse {
        public Node Node { get; set; } = null!;
        public MeasurePoint[] MeasurePoints { get; set; } = null!;
        public Customer? Customer { get; set; }
        public Serviceman? Serviceman { get; set; }
        public ServiceCompany? ServiceCompany { get; set; }
        /// <summary>
        /// Suppliers are held in a dictionary keyed by int rather than in a list.
        /// </summary>
        public Dictionary<int, Supplier>? Suppliers { get; set; }
        public NodeSupplier[]? NodeSuppliers { get; set; }
        public NodeGroupWithMembers[]? NodeGroupResponseParameters { get; set; }
        public NodeBalanceFormulaObject[]? BalanceFormulas { get; set; }
        public DiagParam[]? DiagParams { get; set; }
        public NodeReportObject[]? NodeReports { get; set; }
        public EquipmentModel[]? EquipmentModels { get; set; }
        public Equipment[]? Equipment { get; set; }
        public PollConnection[]? PollConnections { get; set; }
        public NodeSignaling[]? Signaling { get; set; }
        public Room[]? Rooms { get; set; }
        public Territory? Territory { get; set; }
        public ContractTemperature? ContractTemperature { get; set; }
        public ICollection<NodeCustomAttribute>? NodeAttributes { get; set; }
        /// <summary>
        /// Measure points belonging to the node's rooms, kept apart from MeasurePoints.
        /// </summary>
        public MeasurePoint[]? RoomsMeasurePoints { get; set; }
    }
}
