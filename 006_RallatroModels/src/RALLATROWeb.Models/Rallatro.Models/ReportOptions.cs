/*
 * Options for building a report. They hold an optional register template, two optional date
 * periods each with its own start and end, a sort mode that defaults to ReportSortMode.Default, an
 * optional node section order number, and per-section information. None of the values are
 * validated here.
 */
using Rallatro.Common;
using Rallatro.Interop;
using System;
using System.Collections.Generic;

namespace Rallatro.Models
{
    public class ReportOptions
    {
        public int? RegisterTemplateId { get; set; }
        public DateTime? StartDate_FirstPeriod { get; set; }
        public DateTime? EndDate_FirstPeriod { get; set; }
        public DateTime? StartDate_SecondPeriod { get; set; }
        public DateTime? EndDate_SecondPeriod { get; set; }
        public ReportSortMode ReportSorting { get; set; } = ReportSortMode.Default;
        public byte? NodeSectionOrderNumber { get; set; }
        public List<NodeSectionWithInfoResponseParameter> NodeSectionsInfo { get; set; }
    }
}
