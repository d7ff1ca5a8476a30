/*
 * Marks an incident type with its category and, optionally, a data parameter, data types and an
 * integer Min/Max range that IncidentDescriptor reads when it builds its table.
 */
using System;
using Rallatro.Core.Diag;
using Rallatro.Utils;

namespace Rallatro.Core.Diag
{
	public class IncidentCategoryAttribute : Attribute
	{
		public IncidentCategoryAttribute(IncidentCategory category)
		{
			Category = category;
		}

		public IncidentCategory Category { get; }

		public Rallatro.Data.DataParameter Parameter { get; set; }

		/// <summary>
		/// Min and Max default to zero; if both are left at zero, IncidentDescriptor replaces them
		/// with -1000 and 1000.
		/// </summary>
		public int Min { get; set; }

		public int Max { get; set; }

		public Rallatro.Data.DeviceDataType DataTypes { get; set; }
	}
}
