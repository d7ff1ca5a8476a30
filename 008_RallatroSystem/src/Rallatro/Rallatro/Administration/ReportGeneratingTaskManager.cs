/*
 * Serves as the entry point for report-generation tasks on one server. It creates new unsaved
 * tasks, fetches one task by id or the whole list, and exposes the edit permission that task save
 * and delete check. GetByIdAsync asks the reporting client for nodes and accounts only when the
 * matching flags are set, and builds the task from the returned task and report models. It then
 * attaches nodes, accounts and node groups through the task's internal setters, which also record
 * the loaded parts in AvailableInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rallatro.Core;
using Rallatro.Http.Api;
using Rallatro.Http.Reporting;
using Rallatro.Interop;
using Rallatro.Models;
using Rallatro.Reports;
using NodeGroup = Rallatro.Core.NodeGroup;
using Report = Rallatro.Reports.Report;
using Schedule = Rallatro.Core.Schedule;

namespace Rallatro.Administration
{
    public class ReportGeneratingTaskManager : ServerObject
    {
        public bool IsEditAllowed
        {
            get
            {
                // Evaluated on every read, so a change in the server's granted rights shows up
                // without recreating the manager.
                return Server.IsPermissionGranted(AccessRight.EditReportGeneratingTask);
            }
        }

        internal ReportGeneratingTaskManager(Rallatro.RallatroServer server) : base(server)
        {
        }

        public ReportGeneratingTask NewReportGeneratingTask(string title)
        {
            // Title validation happens in the task constructor, so a null, empty or too-long title
            // throws here.
            return new ReportGeneratingTask(title, Server);
        }

        public Task<ReportGeneratingTask> GetByIdAsync(int id)
        {
            // Passing None loads neither nodes nor accounts, so the task's node and account
            // collections stay null.
            return GetByIdAsync(id, ReportGeneratingTaskInfoFlags.None);
        }

        public ReportGeneratingTask GetById(int id, ReportGeneratingTaskInfoFlags flags)
        {
            // Blocks the calling thread until the async fetch completes, and exceptions surface
            // directly instead of wrapped in AggregateException.
            return GetByIdAsync(id, flags).GetAwaiter().GetResult();
        }

        public async Task<ReportGeneratingTask> GetByIdAsync(int id, ReportGeneratingTaskInfoFlags flags)
        {
            // Zero and negative ids are rejected before any request is made.
            if (id <= 0)
                throw new ArgumentException("Идентификатор задания формирование отчетов задан неверно.", nameof(id));
            var reportingTasksClient = new AutoReportingTasksClient(Client);
            // The two booleans passed to the client are derived from the flags, for example Nodes
            // | Accounts requests both.
            var retParams = await reportingTasksClient.GetByIdAsync(id, flags.HasFlag(ReportGeneratingTaskInfoFlags.Nodes), flags.HasFlag(ReportGeneratingTaskInfoFlags.Accounts)).ConfigureAwait(false);
            var task = ReportGeneratingTaskObjectToReportGeneratingTask(retParams.Task, retParams.Report);

            if (flags.HasFlag(ReportGeneratingTaskInfoFlags.Nodes))
            {
                var nodes = Server.Nodes.NodeObjectArrayToNodeArray(retParams.Nodes);

                // The collection is owned by the new task. Going through the setter also adds the
                // Nodes flag to the task's AvailableInfo.
                task.Nodes = new NodeCollection(task, nodes);
            }
            if (flags.HasFlag(ReportGeneratingTaskInfoFlags.Accounts))
            {
                var emailAccounts = Server.Accounts.AccountModelArrayToAccountArray(retParams.EmailAccounts);
                var telegramAccounts = Server.Accounts.AccountModelArrayToAccountArray(retParams.TelegramAccounts);

                task.EmailAccounts = new AccountCollection(Server, emailAccounts);
                task.TelegramAccounts = new AccountCollection(Server, telegramAccounts);
            }

            // Node groups are attached for every fetch, whatever the flags, so the task's group
            // collection is never null after GetByIdAsync.
            task.NodeGroups = new NodeGroupCollection(retParams.NodeGroups.Select(r => new NodeGroup(r, null, Server)).ToArray());
            return task;
        }

        public async Task<ReportGeneratingTask[]> GetListAsync()
        {
            var tasks = await Client.GetReportGeneratingTasks();
            // Tasks from the list get only the constructor mapping, so nodes, accounts and groups
            // stay null and AvailableInfo keeps its default.
            return ReportGeneratingTaskObjectArrayToReportGeneratingTaskArray(tasks);
        }

        private ReportGeneratingTask ReportGeneratingTaskObjectToReportGeneratingTask(ReportGeneratingTaskObject task, Models.Report report)
        {
            // Only the settings block and period come from the task model. The Report object is
            // built from the separate report model returned alongside it.
            return new ReportGeneratingTask(task.Id, task.Title, new Schedule(task.Schedule),
                task.ReportingSettings.MeasurePointSystems, Report.FromReportObject(report, Server),
                task.ReportingSettings.MailingFileFormat, task.ReportingSettings.MailingFileSplitMode, task.ReportingSettings.MailSubject, task.ReportingSettings.MailMessage, task.ReportingSettings.NotifyMessage, task.ReportingSettings.SaveReport,
                task.ReportingSettings.ReportSaveDirectory, task.ReportingSettings.MailingEnabled, task.ReportingSettings.ExportOptions, task.ReportingSettings.PackAttachments,
                task.ReportingSettings.OverwriteExistingFiles, task.ReportingSettings.MailList, task.ReportingSettings.RequiresApproval, task.ReportingSettings.SkipOnMissingData, 
                task.ReportingSettings.NotifyTrusteeId, task.Period, task.BalanceGroupIds, task.ReportingSettings.RegisterTemplateId, task.Signature, Server);
        }

        private ReportGeneratingTask[] ReportGeneratingTaskObjectArrayToReportGeneratingTaskArray(GetReportGeneratingTaskListResponseParameters[] tasks)
        {
            // Keeps the server's order and sizes the list to the response length in advance.
            var list = new List<ReportGeneratingTask>(tasks.Length);
            foreach (var rr in tasks)
                list.Add(ReportGeneratingTaskObjectToReportGeneratingTask(rr.Task, rr.Report));

            return list.ToArray();
        }
    }
}
