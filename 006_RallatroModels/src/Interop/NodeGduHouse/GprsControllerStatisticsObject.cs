namespace Rallatro.Interop
{
	/// <summary>
	/// Статистика устройства сбора данных.
	/// </summary>
	public class GprsControllerStatisticsObject
	{
		/// <summary>
		/// Идентификатор устройства.
		/// </summary>
		public int ControllerId { get; set; }

		/// <summary>
		/// Количество сессий за сегодня.
		/// </summary>
		public int TodaySessionCount { get; set; }

		/// <summary>
		/// GPRS трафик за сегодня.
		/// </summary>
		public long TodayGprsTraffic { get; set; }

		/// <summary>
		/// Количество сессий за вчера.
		/// </summary>
		public int YesterdaySessionCount { get; set; }

		/// <summary>
		/// GPRS трафик за вчера.
		/// </summary>
		public long YesterdayGprsTraffic { get; set; }

		/// <summary>
		/// Количество сессий за этот месяц.
		/// </summary>
		public int ThisMonthSessionCount { get; set; }

		/// <summary>
		/// GPRS трафик за этот месяц.
		/// </summary>
		public long ThisMonthGprsTraffic { get; set; }

		/// <summary>
		/// Количество сессий за прошлый месяц.
		/// </summary>
		public int PrevMonthSessionCount { get; set; }

		/// <summary>
		/// GPRS трафик за прошлый месяц.
		/// </summary>
		public long PrevMonthGprsTraffic { get; set; }
	}
}
