/*
 * Request payload that picks one node by a nullable Id or Number, while each Boolean Get flag
 * names one related collection to include.
 */
using System;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
	[RallatroSerializable]
	public class GetNodeRequestParameters
	{
		/// <summary>
		/// Уникальный номер Объекта учета
		/// </summary>
		public Int32? Id;

		/// <summary>
		/// Номер Объекта учета
		/// </summary>
		public Int32? Number = null;

		/// <summary>
		/// Every Get flag defaults to false, so a bare request asks for none of the related data.
		/// </summary>
		public Boolean GetMeasurePoints;

		public Boolean GetCustomer;

		public Boolean GetServiceman;

		public Boolean GetServiceCompany;

		public Boolean GetNodeGroups;

		public Boolean GetBalanceFormulae;

		public Boolean GetDiagSettings;

		public Boolean GetReports;

		public Boolean GetSuppliers;

		public Boolean GetRooms;

		public Boolean GetSignaling;

		public Boolean GetContractTemperature;

		public Boolean GetAttributes;
	}
}
