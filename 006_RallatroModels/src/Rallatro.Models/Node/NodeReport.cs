/*
 * Pairs a report with a template, either of which may be null.
 */
using Rallatro.Models;

namespace Rallatro.Interop;

public class NodeReportObject
{
    public Report? Report { get; set; }

    public ReportTemplate? Template { get; set; }
}
