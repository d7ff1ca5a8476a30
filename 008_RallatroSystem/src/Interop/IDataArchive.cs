/*
 * Shapes for node consumption queries and data status queries. The consumption response derives
 * from the request, so it carries NodeId, both dates and DataType next to its results.
 */
using System;
using System.Data;
using Rallatro.Data;
using Rallatro.Core;

namespace Rallatro.Interop
{
	[Rallatro.Serialization.RallatroSerializable]
	public class NodeConsumptionRequestParameters
	{
		public int NodeId;
		public DateTime StartDate;
		public DateTime EndDate;
		public DeviceDataType DataType;
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class NodeConsumptionResponse : NodeConsumptionRequestParameters
	{
		public NodeObject Node;
		/// <summary>
		/// One DataTable per entry. The column descriptions below sit beside these tables, and
		/// nothing here links them to particular tables.
		/// </summary>
		public DataTable[] Consumption;

		[Rallatro.Serialization.RallatroSerializable]
		public class Column
		{
			public string Field;
			public string Title;
			/// <summary>
			/// Starts true, so a column is visible unless cleared. MeasurePoint.Visible below has
			/// no initializer and starts false.
			/// </summary>
			public bool Visible = true;
			public MeasuredParameter MeasuredParameter;

			public Column()
			{
			}

			public Column(string field, string title, MeasuredParameter param)
			{
				Field = field;
				Title = title;
				MeasuredParameter = param;
			}

			public override string ToString()
			{
				return Title;
			}
		}

		[Rallatro.Serialization.RallatroSerializable]
		public class MeasurePoint
		{
			public int Id;
			public string Title;
			public SystemType SystemType;
			public int OrderNumber;
			public Column[] Columns;
			public bool Visible;

			public MeasurePoint() { }

			public MeasurePoint(int id, string title)
			{
				Id = id;
				Title = title;
			}

			public override string ToString()
			{
				return Title;
			}
		}

		/// <summary>
		/// Groups columns per measure point; Columns below is a separate flat array.
		/// </summary>
		public MeasurePoint[] ParamColumns;
		public Column[] Columns;
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class GetDataStatusRequestParameters
	{
		/// <summary>
		/// Both scope ids are nullable, so a request can narrow by measure point, by node group, or
		/// by neither.
		/// </summary>
		public int? MeasurePointId;
		public int? NodeGroupId;
		public DateTime StartDate;
		public DateTime EndDate;
		public DeviceDataType DataTypeMask;
	}
}
