namespace Rallatro.Core
{
	/// <summary>
	/// Представляет сводную статистику для GPRS-контроллера.
	/// </summary>
	public sealed class GprsControllerStatistics
	{
		/// <summary>
		/// Возвращает количество сессий подключения, за сегодняшний день без учета
		/// текущей, если та еще не закончилась.
		/// </summary>
		public int TodaySessionCount { get; private set; }
		
		/// <summary>
		/// Возвращает суммарное количество байт, потраченных за GPRS-трафик за сегодняшний день,
		/// с учетом всех входящих и исходящих сообщений.
		/// </summary>
		public long TodayGprsTraffic { get; private set; }
		
		/// <summary>
		/// Возвращает количество сессий подключения, за этот месяц без учета
		/// текущей, если та еще не закончилась.
		/// </summary>
		public int ThisMonthSessionCount { get; private set; }
		
		/// <summary>
		/// Возвращает суммарное количество байт, потраченных за GPRS-трафик за этот месяц,
		/// с учетом всех входящих и исходящих сообщений.
		/// </summary>
		public long ThisMonthGprsTraffic { get; private set; }
		
		/// <summary>
		/// Immutable after construction, and values are stored unchecked. Session counts exclude a
		/// session still in progress, and traffic totals are byte counts held in long.
		/// </summary>
		internal GprsControllerStatistics(int todaySessionCount, long todayGprsTraffic,
		                                  int thisMonthSessionCount, long thisMonthGprsTraffic)
		{
			this.TodaySessionCount = todaySessionCount;
			this.TodayGprsTraffic = todayGprsTraffic;
			this.ThisMonthSessionCount = thisMonthSessionCount;
			this.ThisMonthGprsTraffic = thisMonthGprsTraffic;
		}
	}
}
