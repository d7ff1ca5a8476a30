/*
 * Request and response shapes for report generating tasks, covering a list response, a fetch by
 * identifier, an edit with an action, and a delete by identifier.
 */
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class GetReportGeneratingTaskListResponseParameters
    {
        public ReportGeneratingTaskObject[] TaskList;
    }

    [RallatroSerializable]
    public class GetReportGeneratingTaskRequestParameters
    {
        public int Id;
        /// <summary>
        /// GetNodes and GetAccounts sit beside the Nodes and Accounts arrays of the response class,
        /// but nothing here links the flags to those arrays.
        /// </summary>
        public bool GetNodes;
        public bool GetAccounts;
    }

    [RallatroSerializable]
    public class GetReportGeneratingTaskResponseParameters
    {
        public ReportGeneratingTaskObject Task;
        public NodeObject[] Nodes;
        public AccountObject[] Accounts;
    }

    [RallatroSerializable]
    public class EditReportGeneratingTaskRequestParameters
    {
        public EditAction Action;
        public ReportGeneratingTaskObject Task;
        /// <summary>
        /// The edit request names related nodes and accounts by identifier arrays, while the get
        /// response returns them as full objects.
        /// </summary>
        public int[] NodeIds;
        public int[] AccountIds;
    }

    [RallatroSerializable]
    public class DeleteReportGeneratingTaskRequestParameters
    {
        public int Id;
    }
}
