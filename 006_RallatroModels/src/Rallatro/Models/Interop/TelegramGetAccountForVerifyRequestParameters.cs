/*
 * Defines the messages for report-generating tasks. They cover an edit request with node, node
 * group and account selections, a list entry pairing a task with its report, a fetch request
 * choosing what to include, and the full fetch reply.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Rallatro.Core;
using Rallatro.Models;
using Node = Rallatro.Models.Node;
using NodeGroup = Rallatro.Models.NodeGroup;

namespace Rallatro.Interop
{
    public class EditReportGeneratingTaskRequestParameters
    {
        [Required]
        public ReportGeneratingTaskObject Task { get; set; }

        public int[] NodeIds { get; set; }

        public int[] NodeGroupIds { get; set; }

        public int[] EmailAccountIds { get; set; }

        public int[] TelegramAccountIds { get; set; }

        /// <summary>
        /// True only when NodeGroupIds is non-null and has at least one element. For example, null
        /// or an empty array gives false, and [5] gives true.
        /// </summary>
        public bool UseNodeGroup => NodeGroupIds != null && NodeGroupIds.Any();
    }

    public class GetReportGeneratingTaskListResponseParameters
    {
        public ReportGeneratingTaskObject Task { get; set; }
        public Report Report { get; set; }
    }

    public class GetReportGeneratingTaskRequestParameters
    {
        public bool GetNodes { get; set; }
        public bool GetAccounts { get; set; }
    }

    public class GetReportGeneratingTaskResponseParameters
    {
        public ReportGeneratingTaskObject Task { get; set; }
        public Report Report { get; set; }
        public Node[] Nodes { get; set; }
        public Account[] EmailAccounts { get; set; }
        public Account[] TelegramAccounts { get; set; }
        public NodeGroup[] NodeGroups { get; set; }
    }
}
