using System;

namespace Rallatro.Core
{
	/// <summary>
	/// Содержит аргументы события закрытия сеанса связи по причине превышения ошибки разницы времени между устройством и сервером.
	/// </summary>
	public class DeviceTimeDifferenceEventArgs : EventArgs
	{
		/// <summary>
		/// Получает идентификатор оборудования.
		/// </summary>
		public int EquipmentId { get; private set; }

		/// <summary>
		/// Получает идентификаторы точек учета.
		/// </summary>
		public int[] MeasurePointIds { get; private set; }

		/// <summary>
		/// Получает разницу во времени в секундах.
		/// </summary>
		public int TimeDifference { get; private set; }

		internal DeviceTimeDifferenceEventArgs(
			int equipmentId,
			int[] measurePointIds,
			int timeDifference
			)
		{			
			EquipmentId = equipmentId;
			// The array reference is stored as given, so later changes made by the caller through
			// that array show through here.
			MeasurePointIds = measurePointIds;
			TimeDifference = timeDifference;
		}
	}
}
