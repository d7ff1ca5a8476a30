/*
 * Holds one room's nullable consumption values by quantity and system, plus Ap and four tariff
 * values that GetTariffAp selects by number.
 */
using System;

namespace Rallatro.Communal
{
	public sealed class RoomConsumption
	{
		public int RoomId { get; private set; }
		public float? V_heat;
		public float? M_heat;
		public float? Q_heat;
		public float? V_hotwater;
		public float? M_hotwater;
		public float? Q_hotwater;
		public float? V_coldwater;
		public float? M_coldwater;
		public float? V_sewage;
		public float? M_sewage;
		public float? V_gas { get; set; }
		public float? M_gas { get; set; }
		public float? V_std { get; set; }
		public float? Ap { get; set; }
		public float? Ap1 { get; set; }
		public float? Ap2 { get; set; }
		public float? Ap3 { get; set; }
		public float? Ap4 { get; set; }

		/// <summary>
		/// Tariff 0 returns Ap and tariffs 1 to 4 return Ap1 to Ap4; for example, 2 gives Ap2,
		/// while 5 or -1 throws NotSupportedException.
		/// </summary>
		public float? GetTariffAp(int tariff)
		{
			switch (tariff)
			{
				case 0: return Ap;
				case 1: return Ap1;
				case 2: return Ap2;
				case 3: return Ap3;
				case 4: return Ap4;
				default:
					throw new NotSupportedException("Неподдерживаемый номер тарифа: " + tariff);
			}
		}

		/// <summary>
		/// M_gas has no parameter here, so it stays null until its setter is used; every other
		/// value is stored as passed.
		/// </summary>
		internal RoomConsumption(int roomId,
			float? v_heat, float? m_heat, float? q_heat,
			float? v_hotwater, float? m_hotwater, float? q_hotwater,
			float? v_coldwater, float? m_coldwater,
			float? v_sewage, float? m_sewage,
			float? v_gas, float? v_std,
			float? ap, float? ap1, float? ap2, float? ap3, float? ap4)
		{
			RoomId = roomId;
			V_heat = v_heat;
			M_heat = m_heat;
			Q_heat = q_heat;
			V_hotwater = v_hotwater;
			M_hotwater = m_hotwater;
			Q_hotwater = q_hotwater;
			V_coldwater = v_coldwater;
			M_coldwater = m_coldwater;
			V_sewage = v_sewage;
			M_sewage = m_sewage;
			V_gas = v_gas;
			V_std = v_std;
			this.Ap = ap;
			Ap1 = ap1;
			Ap2 = ap2;
			Ap3 = ap3;
			Ap4 = ap4;
		}
	}
}
