/*
 * Small shared shapes: a start/end date pair, and base request parameters that carry an entity id
 * for get, edit and delete calls.
 */
using System;
using Rallatro.Core;

namespace Rallatro.Interop
{
	[Rallatro.Serialization.RallatroSerializable]
	public class DateIntervalObject
	{
		public DateTime StartDate;
		public DateTime EndDate;

		public DateIntervalObject()
		{
		}

		public DateIntervalObject(DateTime startDate, DateTime endDate)
		{
			StartDate = startDate;
			EndDate = endDate;
		}
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class BaseGetRequestParameters
	{
		/// <summary>
		/// Nullable here, unlike the edit and delete ids below, so a get request can leave the id
		/// out entirely.
		/// </summary>
		public int? Id;
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class BaseEditRequestParameters
	{
		public int Id;
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class BaseDeleteRequestParameters
	{
		public int Id;
		/// <summary>
		/// Defaults to false, so a delete request must set it explicitly to be unconditional.
		/// </summary>
		public bool Unconditional;
	}
}
