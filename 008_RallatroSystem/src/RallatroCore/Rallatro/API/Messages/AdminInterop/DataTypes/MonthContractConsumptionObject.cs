using System;
using Rallatro.Serialization;
using Rallatro.Data;

namespace Rallatro.Interop
{
	/// <summary>
	/// Интеграторы по договорной месячной нагрузке
	/// </summary>
	[RallatroSerializable]
	public class MonthContractConsumptionObject
	{
		/// <summary>
		/// Измеряемый параметр
		/// </summary>
		public MeasuredParameter MeasuredParameter { get; set; }

		/// <summary>
		/// Год
		/// </summary>
		public Int32 Year { get; set; }

		/// <summary>
		/// Январь
		/// </summary>
		public Single? Jan { get; set; }

		/// <summary>
		/// Февраль
		/// </summary>
		public Single? Feb { get; set; }

		/// <summary>
		/// Март
		/// </summary>
		public Single? Mar { get; set; }

		/// <summary>
		/// Апрель
		/// </summary>
		public Single? Apr { get; set; }

		/// <summary>
		/// Май
		/// </summary>
		public Single? May { get; set; }

		/// <summary>
		/// Июнь
		/// </summary>
		public Single? Jun { get; set; }

		/// <summary>
		/// Июль
		/// </summary>
		public Single? Jul { get; set; }

		/// <summary>
		/// Август
		/// </summary>
		public Single? Aug { get; set; }

		/// <summary>
		/// Сентябрь
		/// </summary>
		public Single? Sep { get; set; }

		/// <summary>
		/// Октябрь
		/// </summary>
		public Single? Oct { get; set; }

		/// <summary>
		/// Ноябрь
		/// </summary>
		public Single? Nov { get; set; }

		/// <summary>
		/// Декабрь
		/// </summary>
		public Single? Dec { get; set; }
	}
}
