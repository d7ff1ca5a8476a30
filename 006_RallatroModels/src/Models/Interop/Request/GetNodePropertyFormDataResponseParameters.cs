/*
 * Gathers everything a node property form needs into one response. This covers the node, its
 * files, reports and templates, equipment, poll connections and signaling, plus default node and
 * diagnostic parameters and default summer and winter cold water temperatures. Every array and
 * object member is declared non-null but starts as null, so the producer must assign each one.
 */
#nullable enable
using Rallatro.Models;

namespace Rallatro.Interop {
    public class GetNodePropertyFormDataResponseParameters {
        public Report[] ReportList { get; set; } = null!;
        public ReportTemplate[] ReportTemplateList { get; set; } = null!;
        public DiagParam[] DefaultDiagParams { get; set; } = null!;
        public float DefaultColdWaterSummerTemp { get; set; }
        public float DefaultColdWaterWinterTemp { get; set; }
        public Node Node { get; set; } = null!;
        public NodeFile[] Files { get; set; } = null!;
        public NodeReportObject[] NodeReports { get; set; } = null!;
        public GetEquipmentListResponseParameters AllEquipment { get; set; } = null!;
        public int[] Equipment { get; set; } = null!;
        public PollConnection[] Connections { get; set; } = null!;
        public NodeSignaling[] Signaling { get; set; } = null!;
        public DefaultNodeParameters DefaultNodeParameters { get; set; } = null!;
    }
}
