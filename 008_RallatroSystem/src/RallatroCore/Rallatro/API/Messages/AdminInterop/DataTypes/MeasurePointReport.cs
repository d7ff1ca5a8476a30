/*
 * Links a measure point to a report and a report template, carrying both the identifiers and the
 * titles; the report and template identifiers are nullable.
 */
using System;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
	#region В полезную нагрузку запроса server.getMeasurePointReports

	/// <summary>
	/// Отчет из точки учета
	/// </summary>
	[RallatroSerializable]
	public class MeasurePointReport
	{
		public Int32 MeasurePointId;

		public String MeasurePointTitle;

		public Int32? ReportId;

		public String ReportTitle;

		public Int32? ReportTemplateId;

		public String ReportTemplateTitle;
	}
	#endregion
}
