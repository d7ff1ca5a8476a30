using Rallatro.Serialization;
using System.Data;

namespace Rallatro.Interop
{
	[RallatroSerializable]
	public class GetNodeListResponseParameters
	{
		/// <summary>
		/// Таблица со списком Объектов учета.
		/// </summary>
		public DataTable Node;

		/// <summary>
		/// Таблица со списком точек учета.
		/// </summary>
		public DataTable MeasurePoint;

		/// <summary>
		/// The arrays below match, by name, the Get* flags of GetNodeListRequestParameters:
		/// Servicemen, ServiceCompanies, Customers, Signaling.
		/// </summary>
		public NodeObject[] Nodes;

		public MeasurePointObject[] MeasurePoints;
		
		public ServicemanObject[] Servicemen;

		public ServiceCompanyObject[] ServiceCompanies;

		public CustomerObject[] Customers;

		public NodeSignalingObject[] Signaling;
	}
}
