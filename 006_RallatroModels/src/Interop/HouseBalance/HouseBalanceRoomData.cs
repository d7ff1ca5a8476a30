namespace Rallatro.Interop
{
	/// <summary>
	/// Представляет данные для вычисления баланса помещения.
	/// </summary>
	public class HouseBalanceRoomData
	{
		/// <summary>
		/// Идентификатор помещения.
		/// </summary>
		public int RoomId;
		/// <summary>
		/// Объем потребления ресурсов жилыми или нежилыми помещениями.
		/// </summary>
		public double Consumption;
		/// <summary>
		/// Норматив потребления коммунального ресурса для дней с неработающими ПУ жилых или нежилых помещений дома и вклад на ОДН.
		/// </summary>
		public double NormConsumptionForDaysWithoutMeter;
		/// <summary>
		/// Количество дней с неработающими ПУ жилого или нежилого помещения.
		/// </summary>
		public double WorkingDayCount;
		/// <summary>
		/// Вклад жилых или нежилых помещений в ОДН.
		/// </summary>
		public double ODN;
		/// <summary>
		/// Итоговый объем потребления ресурсов жилыми или нежилыми помещениями.
		/// </summary>
		public double TotalConsumption;
		/// <summary>
		/// Норматив потребления коммунального ресурса.
		/// </summary>
		public double NormConsumption;
		/// <summary>
		/// Коэффициент экономии.
		/// </summary>
		public double Saving;
	}
}
