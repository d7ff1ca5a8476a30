/*
 * Holds a report definition as auto-properties: title, entity, data type, report type, period
 * bounds, an optional template and a file name format.
 */
using System;
using Rallatro.Data;
using Rallatro.Reports;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class ReportObject
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public bool IsSystem { get; set; }
        public ReportEntity Entity { get; set; }
        public DeviceDataType DataType { get; set; }
        public ReportType ReportType { get; set; }
        /// <summary>
        /// Each period bound is split into a byte and a ReportPeriodMonthDay value, so the start
        /// and the end each take two fields that are read as a pair.
        /// </summary>
        public byte PeriodStartDayOrHour { get; set; }
        public ReportPeriodMonthDay PeriodStartMonthOrDay { get; set; }
        public byte PeriodEndDayOrHour { get; set; }
        public ReportPeriodMonthDay PeriodEndMonthOrDay { get; set; }
        public ReportPeriodType PeriodType { get; set; }
        /// <summary>
        /// ReportTemplateId is nullable and Template is a separate reference; nothing in this class
        /// keeps the two consistent.
        /// </summary>
        public Nullable<int> ReportTemplateId { get; set; }
        public ReportTemplateObject Template { get; set; }
        public string FileNameFormat { get; set; }

        /// <summary>
        /// Returning Title makes lists and string formatting show the report by its title; a null
        /// Title yields null.
        /// </summary>
        public override string ToString()
        {
            return Title;
        }
    };
}
