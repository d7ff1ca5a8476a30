/*
 * Serializable request that pairs an edit action with the report object the action applies to.
 */
using System;
using Rallatro.Serialization;
using Rallatro.Reports;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class EditReportRequestParameters
    {
        public EditAction Action;

        public ReportObject Report { get; set; }
    }
}
