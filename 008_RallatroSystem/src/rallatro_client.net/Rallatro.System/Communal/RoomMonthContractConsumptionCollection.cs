/*
 * Gives read-only access to a room's monthly contract records by month number, backed by the array
 * the collection was built with.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Rallatro.Communal
{
	public class RoomMonthContractConsumptionCollection : IReadOnlyCollection<RoomContractConsumptionRecord>
	{
		private RoomContractConsumptionRecord[] array;

		public int Count
		{
			// Equals the length of the given array, which is twelve when built by
			// RoomContractConsumption.
			get { return array.Length; }
		}

		public virtual bool IsModified
		{
			get
			{
				// True as soon as any record is modified; the loop stops at the first one it
				// finds.
				foreach (var record in array)
					if (record.IsModified)
						return true;

				return false;
			}
		}

		public RoomContractConsumptionRecord this[int monthNumber]
		{
			get { return Get(monthNumber); }
		}

		internal RoomMonthContractConsumptionCollection(RoomContractConsumptionRecord[] array)
		{
			if (array == null) throw new ArgumentNullException(nameof(array));

			this.array = array;
		}

		public RoomContractConsumptionRecord Get(int monthNumber)
		{
			// Month numbers are 1-based: month 3 reads array[2], and 0 or 13 throws
			// ArgumentException.
			if (monthNumber < 1 || monthNumber > 12)
				throw new ArgumentException("Номер месяца задан неверно.", nameof(monthNumber));

			return array[monthNumber - 1];
		}

		public IEnumerator<RoomContractConsumptionRecord> GetEnumerator()
		{
			return ((IEnumerable<RoomContractConsumptionRecord>)array).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return array.GetEnumerator();
		}
	}
}
