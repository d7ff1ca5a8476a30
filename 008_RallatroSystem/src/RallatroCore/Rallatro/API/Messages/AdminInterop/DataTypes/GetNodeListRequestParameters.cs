using System;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
	[RallatroSerializable]
	public class GetNodeListRequestParameters
	{
		/// <summary>
		/// Идентификатор группы Объектов учета, по которой будет
		/// осуществленна выборка информации
		/// </summary>
		public Int32? NodeGroupId;

		/// <summary>
		/// The Get* flags default to false. Most have a matching field by name in
		/// GetNodeListResponseParameters, for example GetServicemen and Servicemen.
		/// </summary>
		public Boolean GetMeasurePoints;

		public Boolean GetArray;

		public Boolean GetServicemen;

		public Boolean GetServiceCompanies;

		public Boolean GetSignaling;

		public Boolean GetCustomers;
	}
}
