/*
 * Attribute carrying a required incident category, plus an optional data parameter and a Min/Max
 * integer range that default to zero when not set.
 */
using System;

namespace Rallatro.Core.Diag
{
	public class IncidentInfoAttribute : Attribute
	{
		public IncidentCategory Category { get; }

		public Rallatro.Data.DataParameter Parameter { get; set; }
		
		public int Min { get; set; }

		public int Max { get; set; }

		public IncidentInfoAttribute(IncidentCategory category)
		{
			Category = category;
		}
	}
}
