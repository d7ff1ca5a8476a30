/*
 * Shapes for exporting measure point data and importing it back. Export picks points by number, a
 * data type mask and a date range. Import sends raw bytes and an overwrite flag, and gets back a
 * result per measure point listing the intervals it imported.
 */
using System;
using Rallatro.Data;

namespace Rallatro.Interop
{
	[Rallatro.Serialization.RallatroSerializable]
	public class ExportDataRequestParameters
	{
		public int[] MeasurePointNumbers;
		public DeviceDataType DataTypeMask;
		public DateTime StartDate;
		public DateTime EndDate;
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class ImportDataRequestParameters
	{
		public byte[] ImportData;
		/// <summary>
		/// Defaults to false.
		/// </summary>
		public bool OverwriteExisting;
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class ImportDataResponseParameters
	{
		public ImportDataResultMeasurePoint[] MeasurePointResultList;
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class ImportDataResultMeasurePoint
	{
		public int MeasurePointNumber;
		public int MeasurePointId;
		public string MeasurePointTitle;
		public string ErrorMessage;

		public ImportDataResultInterval[] IntervalList;

		/// <summary>
		/// Computed and never stored: true only for a non-null, non-empty message. A null or ""
		/// gives false, and "x" gives true.
		/// </summary>
		public bool IsError { get { return this.ErrorMessage != null && this.ErrorMessage.Length > 0; } }
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class ImportDataResultInterval
	{
		public DeviceDataType DataType;
		public DateTime StartDate;
		public DateTime EndDate;
		/// <summary>
		/// FileRecordCount and ImportedRecordCount are reported side by side, so a caller can
		/// compare how many records the file held with how many were imported.
		/// </summary>
		public int FileRecordCount;
		public int ImportedRecordCount;
	}
}
