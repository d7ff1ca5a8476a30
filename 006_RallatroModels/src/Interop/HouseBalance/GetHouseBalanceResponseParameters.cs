using Rallatro.Models;

namespace Rallatro.Interop
{
	/// <summary>
	/// Параметры ответа на запрос проверки дома на баланс суммы объемов квартир с объемом дома.
	/// </summary>
	public class GetHouseBalanceResponseParameters
	{
		/// <summary>
		/// Квартиры дома.
		/// </summary>
		public Room[] Rooms;
		/// <summary>
		/// Объем потребления ресурсов домом в расчетном периоде.
		/// </summary>
		public double HouseConsumption;
		/// <summary>
		/// Сумма объемов потребления ресурсов жилыми или нежилыми помещениями дома в расчетном периоде.
		/// </summary>
		public double SumRoomConsumption;
		/// <summary>
		/// Сумма в диапазоне нормативных объемов потребления ресурсов в расчетном периоде для дней с неработающими ПУ жилых или нежилых помещений дома и вкладом на ОДН.
		/// </summary>
		public double SumNormRoomConsumptionForDaysWithoutMeters;
		/// <summary>
		/// Нормативный объём коммунальной услуги.
		/// </summary>
		public double ODN;
		/// <summary>
		/// Норматив потребления коммунального ресурса для жилых помещений дома.
		/// </summary>
		public double NormUsage;
		/// <summary>
		/// Данные по квартирам дома.
		/// </summary>
		public HouseBalanceRoomData[] RoomsData;
	}
}
