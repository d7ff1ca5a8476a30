using Rallatro.Models;

namespace Rallatro.Interop
{
	/// <summary>
	/// Параметры ответа на запрос получения параметров устройства сбора данных.
	/// </summary>
	public class GetControllerResponseParameters
	{
		/// <summary>
		/// Код оборудования.
		/// </summary>
		public int EquipmentId { get; set; }
		/// <summary>
		/// Состояние GPRS устройства в обычной текстовой строке.
		/// </summary>
		public string CallInfo { get; set; }

		/// <summary>
		/// Сессия модема.
		/// </summary>
		public GprsModemSession LastGprsSession { get; set; }

		/// <summary>
		/// Статистика устройства сбора данных.
		/// </summary>
		public GprsControllerStatisticsObject Statistics { get; set; }
	}
}
