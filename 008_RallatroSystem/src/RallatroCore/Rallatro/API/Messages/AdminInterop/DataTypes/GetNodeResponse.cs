/*
 * Response payload for a single node: its measure points, customer, serviceman, service company,
 * suppliers, groups, balance formulas, diagnostics, reports, equipment, signaling, rooms, contract
 * temperature and attributes.
 */
using Rallatro.Serialization;

namespace Rallatro.Interop
{
	[RallatroSerializable]
	public class GetNodeResponse
	{
		public NodeObject Node;

		public MeasurePointObject[] MeasurePoints;

		public CustomerObject Customer;

		public ServicemanObject Serviceman;

		public ServiceCompanyObject ServiceCompany;

		/// <summary>
		/// Suppliers and NodeSuppliers are separate arrays holding different record types.
		/// </summary>
		public SupplierObject[] Suppliers;

		public NodeSupplierObject[] NodeSuppliers;

		public NodeGroupObject[] NodeGroups;

		public NodeBalanceFormulaObject[] BalanceFormulas;

		public DiagParam[] DiagParams;

		public NodeReportObject[] NodeReports;

		public EquipmentModelObject[] EquipmentModels;

		public NodeEquipmentObject[] Equipment;

		public NodeSignalingObject[] Signaling;

		public RoomObject[] Rooms;

		public ContractTemperatureObject ContractTemperature;

		public NodeAttributeObject[] NodeAttributes;
	}
}
