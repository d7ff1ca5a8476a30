using System;
using Rallatro.Serialization;
using Rallatro.Core;

namespace Rallatro.Interop
{
	/// <summary>
	/// Every filter is nullable and starts as null, so a request built with no settings applies no
	/// filter.
	/// </summary>
	[RallatroSerializable]
	public class GetMeasurePointListRequestParameters
	{
		/// <summary>
		/// Идентификатор группы Объектов учета, по которой будет осуществляться
		/// выборка
		/// </summary>
		public Int32? NodeGroupId;

		/// <summary>
		/// Идентификатор оборудования, по которой будет осуществляться выборка
		/// </summary>
		public Int32? DeviceId = null;

		/// <summary>
		/// Тип концевой точки, по которому будет осуществляться выборка
		/// </summary>
		public MeasurePointType? MeasurePointType = null;

		/// <summary>
		/// Идентификатор Объекта учета, по которому будет осуществляться выборка
		/// </summary>
		public Int32? NodeId = null;

		/// <summary>
		/// Идентификатор Лицевого счета, по которому будет осуществляться выборка
		/// </summary>
		public Int32? PersonalAccountId = null;

		/// <summary>
		/// Идентификаторы точек учета
		/// </summary>
		public Int32[] MeasurePointIdList;

		/// <summary>
		/// The Get* flags default to false, so a bare request asks for none of the extras they
		/// name.
		/// </summary>
		public Boolean GetCommLinkTypes;

		public Boolean GetSupplier;

		public Boolean GetArray;

		public Boolean GetDevice;

		public Boolean GetCounter;
	}
}
