using System;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
	/// <summary>
	/// Request carrying the ids of the measure points whose contract load is wanted.
	/// </summary>
	[RallatroSerializable]
	public class ContractLoadGetRequest
	{
		/// <summary>
		/// Идентификаторы точек учета, для которых надо
		/// вытянуть данные по договорной нагрузке
		/// </summary>
		public Int32[] MeasurePointList;
	}
}
