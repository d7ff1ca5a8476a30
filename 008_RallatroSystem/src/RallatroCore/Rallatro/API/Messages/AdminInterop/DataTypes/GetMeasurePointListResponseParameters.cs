/*
 * Response payload that gives measure points both as an untyped DataTable and as typed arrays,
 * along with related devices, counters and equipment models.
 */
using Rallatro.Serialization;
using System.Data;

namespace Rallatro.Interop
{
	[RallatroSerializable]
	public class GetMeasurePointListResponseParameters
	{
		/// <summary>
		/// Таблица точек учета
		/// </summary>
		public DataTable MeasurePoint;

		public MeasurePointObject[] MeasurePoints;

		public DeviceObject[] Devices;

		public NodeEquipmentObject[] Counters;

		public EquipmentModelObject[] EquipmentModels;

	}
}
