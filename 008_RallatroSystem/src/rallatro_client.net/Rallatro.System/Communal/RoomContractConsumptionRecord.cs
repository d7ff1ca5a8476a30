/*
 * Stores one set of nullable contract values and a month number, rejecting negative amounts and
 * remembering whether any setter has run.
 */
using System;

namespace Rallatro.Communal
{
	/// <summary>
	/// Запись договорного потребления помещения.
	/// </summary>
	public class RoomContractConsumptionRecord
	{
		byte monthNumber;
		float? hotWater, coldWater, heat, electricity;
		/// <summary>
		/// Set by every setter, even when the value is unchanged; nothing in this class resets it.
		/// </summary>
		protected bool isModified;

		/// <summary>
		/// Номер месяца.
		/// </summary>
		public byte MonthNumber
		{
			get { return monthNumber; }
			internal set
			{
				// Months run from 1 to 12, so 0 or 13 throws ArgumentException.
				if (value < 1 || value > 12)
					throw new ArgumentException("Номер месяца задан неверно " + value, nameof(value));

				monthNumber = value;
				SetModified();
			}
		}

		public float? HotWater
		{
			get { return hotWater; }
			set
			{
				// Null passes the check; only a negative number such as -1 throws.
				if (value.HasValue && value < 0)
					throw new ArgumentException("Договорное потребление не может быть отрицательным.", nameof(value));

				hotWater = value;
				SetModified();
			}
		}

		public float? ColdWater
		{
			get { return coldWater; }
			set
			{
				if (value.HasValue && value < 0)
					throw new ArgumentException("Договорное потребление не может быть отрицательным.", nameof(value));

				coldWater = value;
				SetModified();
			}
		}

		public float? Heat
		{
			get { return heat; }
			set
			{
				if (value.HasValue && value < 0)
					throw new ArgumentException("Договорное потребление не может быть отрицательным.", nameof(value));

				heat = value;
				SetModified();
			}
		}

		public float? Electricity
		{
			get { return electricity; }
			set
			{
				if (value.HasValue && value < 0)
					throw new ArgumentException("Договорное потребление не может быть отрицательным.", nameof(value));

				electricity = value;
				SetModified();
			}
		}

		/// <summary>
		/// Virtual together with IsModified so that a subclass can change how changes are tracked.
		/// </summary>
		protected virtual void SetModified()
		{
			isModified = true;
		}

		public virtual bool IsModified
		{
			get { return isModified; }
		}
	}
}
