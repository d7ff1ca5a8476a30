/*
 * Holds the editable settings of one scheduled report-generation task and turns them into a create
 * or update request to the server. Most property setters refuse changes on a deleted record,
 * validate the value and mark the record modified. The period properties read and write one shared
 * TaskPeriodSettings object instead of their own fields. SaveCore checks the edit permission and
 * report-specific requirements, copies the fields into an
 * EditReportGeneratingTaskRequestParameters and calls create or update. RefreshAsync reloads the
 * fields from a freshly fetched instance, taking nodes and accounts only when the matching info
 * flags are requested, and IsModified and SetUnmodified also cover the schedule and the node and
 * account collections.
 */
using Rallatro.Core;
using Rallatro.Http.Api;
using Rallatro.Http.Reporting;
using Rallatro.Interop;
using Rallatro.Models;
using Rallatro.Reports;
using System;
using System.Linq;
using System.Threading.Tasks;
using NodeGroup = Rallatro.Core.NodeGroup;
using Report = Rallatro.Reports.Report;
using Schedule = Rallatro.Core.Schedule;

namespace Rallatro.Administration
{
    /// <summary>
    /// Created in one of two ways: through the title constructor as a new unsaved record, or
    /// through the id constructor from server data. Id, IsNewRecord, EnsureNotDeleted and
    /// SetModified come from the EditableRecord base.
    /// </summary>
    public sealed class ReportGeneratingTask : EditableRecord
    {
        /// <summary>
        /// Upper bound used by the Title setter: a 100-character title is accepted and a
        /// 101-character title throws.
        /// </summary>
        public const int MaxTitleLength = 100;
        /// <summary>
        /// Used by the MailSubject setter. An empty subject passes, because that setter rejects
        /// only null and lengths above 78.
        /// </summary>
        public const int MaxMailSubjectLength = 78;
        /// <summary>
        /// One limit shared by MailMessage and NotifyMessage.
        /// </summary>
        public const int MaxMailMessageLength = 500;

        private string _title;
        private Schedule _schedule;
        private SystemType _measurePointSystems;
        private NodeCollection _nodes;
        private NodeGroupCollection _nodeGroups;
        private AccountCollection _emailAccounts;
        private AccountCollection _telegramAccounts;
        private string[] _mailingList;
        /// <summary>
        /// A task built with the title constructor has no report until the Report setter is called.
        /// SaveCore reads Report.Type and _report.Id without a null check, so a report must be set
        /// before saving.
        /// </summary>
        private Report _report;
        private ReportExportFormat _mailingFileFormat;
        private ReportSplitMode _mailingFileSplitMode;
        private string _mailSubject;
        private string _mailMessage;
        private string _notifyMessage;
        private bool _saveReport;
        private bool _packAttachments;
        private bool _overwriteExistingFiles;
        private string _reportSaveDirectory;
        private bool _mailingEnabled;
        private bool _requiresApproval;
        private string _exportOptions;
        private bool _skipOnMissingData;
        private int? _notifyTrusteeId;
        /// <summary>
        /// This single object backs DataType, PeriodType and the start, end and last-days
        /// properties. The reference is readonly, so RefreshAsync overwrites its members in place,
        /// and SaveCore sends this same object as the task period.
        /// </summary>
        private readonly TaskPeriodSettings _period;
        private int[] _balanceGroupIds;
        private int? _registerTemplateId;
        private bool _sign;

        public string Title
        {
            get { return _title; }
            set
            {
                // The deleted-state check runs before validation, so on a deleted record it is
                // what fails, even for a null value.
                EnsureNotDeleted();
                if (value == null)
                    throw new ArgumentNullException(nameof(value));
                // Length is checked in two steps: zero goes to the shared empty-value helper, and
                // anything above MaxTitleLength gets its own message.
                if (value.Length == 0)
                    ThrowHelper.ThrowEmptyValueException(nameof(value));
                if (value.Length > MaxTitleLength)
                    throw new ArgumentException($"Длина наименования не может превышать {MaxTitleLength} символов.", nameof(value));

                _title = value;
                SetModified();
            }
        }

        /// <summary>
        /// Has no setter. Edits go to the Schedule object itself, and IsModified and SetUnmodified
        /// read and reset its state together with the record's.
        /// </summary>
        public Schedule Schedule
        {
            get { return _schedule; }
        }

        public SystemType MeasurePointSystems
        {
            get { return _measurePointSystems; }
            set
            {
                EnsureNotDeleted();
                // The cast makes this reject both the empty flag set and negative values. Any
                // positive combination passes, for example Heat | Gas.
                if ((int)value <= 0)
                    throw new ArgumentException("Инженерная система задана неверно.", nameof(value));

                _measurePointSystems = value;
                SetModified();
            }
        }

        public NodeCollection Nodes
        {
            get { return _nodes; }
            // Assigning nodes also records the Nodes flag in AvailableInfo, so a later
            // RefreshAsync() without arguments asks the server for nodes again.
            internal set
            {
                _nodes = value ?? throw new ArgumentNullException(nameof(value));
                AvailableInfo |= ReportGeneratingTaskInfoFlags.Nodes;
            }
        }

        public NodeGroupCollection NodeGroups
        {
            get { return _nodeGroups; }
            // Unlike Nodes, assigning groups leaves AvailableInfo unchanged.
            internal set
            {
                _nodeGroups = value ?? throw new ArgumentNullException(nameof(value));
            }
        }

        public bool UseNodeGroup
        {
            get
            {
                // True only for a non-null collection with at least one group. SaveCore uses this
                // to decide whether to send group ids and whether the node requirement is met.
                return _nodeGroups != null && _nodeGroups.Any();
            }
        }

        public AccountCollection EmailAccounts
        {
            get { return _emailAccounts; }
            // Both account setters add the same Accounts flag, so assigning either one makes
            // RefreshAsync() reload both lists.
            internal set
            {
                _emailAccounts = value ?? throw new ArgumentNullException(nameof(value));
                AvailableInfo |= ReportGeneratingTaskInfoFlags.Accounts;
            }
        }

        public AccountCollection TelegramAccounts
        {
            get { return _telegramAccounts; }
            internal set
            {
                _telegramAccounts = value ?? throw new ArgumentNullException(nameof(value));
                AvailableInfo |= ReportGeneratingTaskInfoFlags.Accounts;
            }
        }

        public string[] MailingList
        {
            get { return _mailingList; }
            // Only null is rejected. This setter neither checks the deleted state nor calls
            // SetModified, so this change alone does not raise IsModified.
            set
            {
                _mailingList = value ?? throw new ArgumentNullException(nameof(value));
            }
        }

        public Report Report
        {
            get { return _report; }
            set
            {
                EnsureNotDeleted();
                if (value == null)
                    throw new ArgumentNullException(nameof(value));
                // This is a whitelist of fourteen report types, and any other type throws.
                // SaveCore then branches again on several of these types.
                if (value.Type != ReportType.ParametersSheet &&
                    value.Type != ReportType.DriversSummary &&
                    value.Type != ReportType.FixedNodes &&
                    value.Type != ReportType.MeasurePointConsumptionParameters &&
                    value.Type != ReportType.Energy &&
                    value.Type != ReportType.Doer &&
                    value.Type != ReportType.WorkOrder &&
                    value.Type != ReportType.Complaint &&
                    value.Type != ReportType.Register &&
                    value.Type != ReportType.FlatDeviceSummary &&
                    value.Type != ReportType.LogEvents &&
                    value.Type != ReportType.SystemState &&
                    value.Type != ReportType.Balance &&
                    value.Type != ReportType.Summary)
                    throw new ArgumentException("Этот отчет не поддерживается. Задайте отчет с типом Ведомость параметров, Сводный, Отчет с фиксированным набором объектов учета, Работы на объектах учёта, Состояние системы или Сводный по квартирным точкам учета.", nameof(value));

                _report = value;
                SetModified();
            }
        }

        public ReportExportFormat MailingFileFormat
        {
            get { return _mailingFileFormat; }
            set
            {
                EnsureNotDeleted();
                // Enum.IsDefined accepts only values equal to a declared member, so an arbitrary
                // integer cast to ReportExportFormat throws here.
                if (!Enum.IsDefined(typeof(ReportExportFormat), value))
                    throw new ArgumentOutOfRangeException(nameof(value), value, "Формат файла задан неверно.");

                _mailingFileFormat = value;
                SetModified();
            }
        }

        public ReportSplitMode MailingFileSplitMode
        {
            get { return _mailingFileSplitMode; }
            set
            {
                EnsureNotDeleted();
                // Only these two split modes are accepted, even if ReportSplitMode declares
                // others.
                if (value != ReportSplitMode.SingleFile && value != ReportSplitMode.DifferentFiles)
                    throw new ArgumentOutOfRangeException(nameof(value), value, "Режим разбиения отчетов задан неверно.");
                _mailingFileSplitMode = value;
                SetModified();
            }
        }

        public string MailSubject
        {
            get { return _mailSubject; }
            set
            {
                EnsureNotDeleted();
                if (value == null)
                    throw new ArgumentNullException(nameof(value));
                // Only the upper bound is enforced, so an empty subject is valid.
                if (value.Length > MaxMailSubjectLength)
                    throw new ArgumentException($"Длина темы сообщения не может превышать {MaxMailSubjectLength} символов.", nameof(value));

                _mailSubject = value;
                SetModified();
            }
        }

        public string MailMessage
        {
            get { return _mailMessage; }
            set
            {
                EnsureNotDeleted();
                if (value == null)
                    throw new ArgumentNullException(nameof(value));
                if (value.Length > MaxMailMessageLength)
                    throw new ArgumentException($"Длина текста сообщения не может превышать {MaxMailMessageLength} символов.", nameof(value));

                _mailMessage = value;
                SetModified();
            }
        }

        public string NotifyMessage
        {
            get { return _notifyMessage; }
            set
            {
                EnsureNotDeleted();
                if (value == null)
                    throw new ArgumentNullException(nameof(value));
                // Shares MaxMailMessageLength with MailMessage: 500 characters pass and 501 throw.
                if (value.Length > MaxMailMessageLength)
                    throw new ArgumentException($"Длина текста уведомления не может превышать {MaxMailMessageLength} символов.", nameof(value));

                _notifyMessage = value;
                SetModified();
            }
        }

        public bool SaveReport
        {
            get { return _saveReport; }
            set
            {
                EnsureNotDeleted();
                _saveReport = value;
                SetModified();
            }
        }

        public bool PackAttachments
        {
            get { return _packAttachments; }
            set
            {
                EnsureNotDeleted();
                _packAttachments = value;
                SetModified();
            }
        }

        public bool OverwriteExistingFiles
        {
            get { return _overwriteExistingFiles; }
            set
            {
                EnsureNotDeleted();
                _overwriteExistingFiles = value;
                SetModified();
            }
        }

        public string ReportSaveDirectory
        {
            get { return _reportSaveDirectory; }
            set
            {
                EnsureNotDeleted();
                // Any string, including null, is stored without checks and sent as-is in the
                // reporting settings.
                _reportSaveDirectory = value;
                SetModified();
            }
        }

        public bool MailingEnabled
        {
            get { return _mailingEnabled; }
            set
            {
                EnsureNotDeleted();
                _mailingEnabled = value;
                SetModified();
            }
        }

        public bool RequiresApproval
        {
            get { return _requiresApproval; }
            set
            {
                EnsureNotDeleted();
                _requiresApproval = value;
                SetModified();
            }
        }

        /// <summary>
        /// A bit set of the optional parts, nodes and accounts, that were loaded or assigned. The
        /// internal setters only ever OR flags into it, and the parameterless RefreshAsync passes
        /// it on to reload the same parts.
        /// </summary>
        public ReportGeneratingTaskInfoFlags AvailableInfo { get; private set; }

        public string ExportOptions
        {
            get
            {
                return _exportOptions;
            }
            set
            {
                EnsureNotDeleted();
                // Stored without validation and passed through unchanged to the request's
                // ExportOptions.
                _exportOptions = value;
                SetModified();
            }
        }

        public bool SkipOnMissingData
        {
            get { return _skipOnMissingData; }
            set
            {
                EnsureNotDeleted();
                _skipOnMissingData = value;
                // From here on, setters pass their property name to SetModified, while the earlier
                // ones call it without arguments.
                SetModified(nameof(SkipOnMissingData));
            }
        }

        public int? NotifyTrusteeId
        {
            get { return _notifyTrusteeId; }
            set
            {
                EnsureNotDeleted();
                _notifyTrusteeId = value;
                SetModified(nameof(NotifyTrusteeId));
            }
        }

        public Rallatro.Data.DeviceDataType DataType
        {
            get { return _period.DataType; }
            set
            {
                EnsureNotDeleted();
                // Only these four data types are accepted, and any other value throws before
                // _period is touched.
                switch (value)
                {
                    case Rallatro.Data.DeviceDataType.EnergyResources:
                    case Rallatro.Data.DeviceDataType.NonDayIndications:
                    case Rallatro.Data.DeviceDataType.DayIndications:
                    case Rallatro.Data.DeviceDataType.None:
                        break;

                    default:
                        throw new ArgumentOutOfRangeException(nameof(value), value, "Тип данных задан неверно.");
                }

                _period.DataType = value;
                SetModified(nameof(DataType));
            }
        }

        public TaskPeriod PeriodType
        {
            get { return _period.Type; }
            set
            {
                EnsureNotDeleted();
                // Only the three "previous days, months or years" period types are allowed.
                if (value != TaskPeriod.PreviousDays && value != TaskPeriod.PreviousMonths && value != TaskPeriod.PreviousYears)
                    throw new ArgumentOutOfRangeException(nameof(value), value, "Тип периода задан неверно.");

                _period.Type = value;
                SetModified(nameof(PeriodType));
            }
        }

        public int PeriodStartDayOrHour
        {
            get { return _period.StartDayOrHour; }
            set
            {
                EnsureNotDeleted();
                // Only the upper bound is enforced: 31 is stored, 32 throws, and zero or negative
                // values pass.
                if (value > 31)
                    throw new ArgumentOutOfRangeException(nameof(value), value,
                        "Значение не может быть больше 31.");

                _period.StartDayOrHour = value;
                SetModified(nameof(PeriodStartDayOrHour));
            }
        }

        public TaskPeriodMonthDay PeriodStartMonthOrDay
        {
            get { return _period.StartMonthOrDay; }
            set
            {
                EnsureNotDeleted();
                // Only Monday and Sunday are accepted, and any other TaskPeriodMonthDay value
                // throws ArgumentException.
                if (value != TaskPeriodMonthDay.Monday && value != TaskPeriodMonthDay.Sunday)
                    throw new ArgumentException("Значение задано неверно.", nameof(value));
                _period.StartMonthOrDay = value;
                SetModified(nameof(PeriodStartMonthOrDay));
            }
        }

        public int PeriodEndDayOrHour
        {
            get { return _period.EndDayOrHour; }
            set
            {
                EnsureNotDeleted();
                if (value > 31)
                    throw new ArgumentOutOfRangeException(nameof(value), value,
                        "Значение не может быть больше 31.");

                _period.EndDayOrHour = value;
                SetModified(nameof(PeriodEndDayOrHour));
            }
        }

        public TaskPeriodMonthDay PeriodEndMonthOrDay
        {
            get
            {
                return _period.EndMonthOrDay;
            }
            set
            {
                EnsureNotDeleted();
                if (value != TaskPeriodMonthDay.Monday && value != TaskPeriodMonthDay.Sunday)
                    throw new ArgumentException("Значение задано неверно.", nameof(value));
                _period.EndMonthOrDay = value;
                SetModified(nameof(PeriodEndMonthOrDay));
            }
        }

        public int PeriodLastDays
        {
            get { return _period.LastDays; }
            set
            {
                EnsureNotDeleted();
                // Stored into the shared period object without any range check.
                _period.LastDays = value;
                SetModified(nameof(PeriodLastDays));
            }
        }

        public int[] BalanceGroupIds
        {
            get { return _balanceGroupIds; }
            set
            {
                EnsureNotDeleted();
                // SaveCore sends these ids only when the report type is Balance and ignores them
                // otherwise.
                _balanceGroupIds = value;
                SetModified(nameof(BalanceGroupIds));
            }
        }

        public int? RegisterTemplateId
        {
            get { return _registerTemplateId; }
            set
            {
                EnsureNotDeleted();
                // SaveCore sends this id only for a ParametersSheet report whose entity is House.
                _registerTemplateId = value;
                SetModified(nameof(RegisterTemplateId));
            }
        }

        public bool Sign
        {
            get { return _sign; }
            set
            {
                // Unlike most setters, this one has no deleted-state check. In SaveCore, true
                // becomes SignatureSettings { Sign = true } and false becomes null.
                _sign = value;
                SetModified(nameof(Sign));
            }
        }

        internal ReportGeneratingTask(string title, Rallatro.RallatroServer server) : base(server)
        {
            // Goes through the Title setter, so a null, empty or over-100-character title makes
            // construction throw.
            Title = title;
            _schedule = new Schedule();
            // By default every one of these eight supply systems is selected, so SaveCore's
            // non-zero system check passes for new tasks.
            _measurePointSystems = SystemType.Heat | SystemType.HotWater | SystemType.ColdWater | SystemType.Steam | SystemType.Gas | SystemType.Electricity | SystemType.Sewage | SystemType.Control;

            // The Nodes setter, and the account setters below, add their flags, so a new task
            // starts with both Nodes and Accounts in AvailableInfo.
            Nodes = new NodeCollection(this);
            // The collection is built from one group and then cleared, so it starts non-null but
            // empty, and UseNodeGroup is false.
            NodeGroups = new NodeGroupCollection(new[] { new NodeGroup("", "", false, Server) });
            NodeGroups.Clear();
            EmailAccounts = new AccountCollection(Server);
            TelegramAccounts = new AccountCollection(server);

            _period = new TaskPeriodSettings();

            // Marks the new task modified, so IsModified is true before anything is edited.
            SetModified();
        }

        /// <summary>
        /// Rebuilds a task from server data. Fields are assigned directly, so setter validation and
        /// SetModified are skipped. Nodes, node groups and accounts stay null here; the manager
        /// attaches them afterwards through the internal setters.
        /// </summary>
        internal ReportGeneratingTask(int id, string title, Schedule schedule, SystemType measurePointSystems,
            Report report, ReportExportFormat mailingFileFormat, ReportSplitMode splitMode, string mailSubject, string mailMessage, string notifyMessage,
            bool saveReport, string reportSaveDirectory, bool mailingEnabled, string exportOptions, bool packAttachments, bool overwriteExistingReport,
            string[] mailingList, bool requiresApproval, bool skipOnMissingData, int? notifyTrusteeId, TaskPeriodSettings period,
            int[] balanceGroupIds, int? registerTemplateId, SignatureSettings signatureSettings, Rallatro.RallatroServer server) : base(id, server)
        {
            // Schedule is the only parameter rejected on null; IsModified and SetUnmodified
            // dereference it.
            _schedule = schedule ?? throw new ArgumentNullException(nameof(schedule));
            _title = title;
            _measurePointSystems = measurePointSystems;
            _report = report;
            _mailingFileFormat = mailingFileFormat;
            _mailingFileSplitMode = splitMode;
            _mailSubject = mailSubject;
            // Null messages become empty strings, a null mailing list becomes an empty array, a
            // null period becomes default settings, and missing signature settings give Sign =
            // false.
            _mailMessage = mailMessage ?? "";
            _notifyMessage = notifyMessage ?? "";
            _saveReport = saveReport;
            _packAttachments = packAttachments;
            _reportSaveDirectory = reportSaveDirectory;
            _mailingEnabled = mailingEnabled;
            _exportOptions = exportOptions;
            _overwriteExistingFiles = overwriteExistingReport;
            _mailingList = mailingList ?? Array.Empty<string>();
            _requiresApproval = requiresApproval;
            _skipOnMissingData = skipOnMissingData;
            _notifyTrusteeId = notifyTrusteeId;
            _balanceGroupIds = balanceGroupIds;
            _period = period ?? new TaskPeriodSettings();
            _registerTemplateId = registerTemplateId;
            _sign = signatureSettings?.Sign ?? false;
        }

        protected override Task<BaseSaveResponseParameters> SaveCore(SaveOptions options)
        {
            EnsureNotDeleted();

            // The permission is checked through the server's task manager before any request data
            // is built.
            if (!Server.ReportGeneratingTasks.IsEditAllowed)
                throw new PermissionDeniedException("Редактирование задания формирование отчетов запрещено для текущего пользователя.");

            // These seven report types need nodes or node groups. For example, a Register report
            // with zero nodes and no groups fails, while zero nodes plus one group passes.
            if (Report.Type == ReportType.Complaint ||
                Report.Type == ReportType.WorkOrder ||
                Report.Type == ReportType.FixedNodes ||
                Report.Type == ReportType.ParametersSheet ||
                Report.Type == ReportType.Doer ||
                Report.Type == ReportType.Register ||
                Report.Type == ReportType.LogEvents)
            {
                // A null node collection fails for these types even when groups exist, because the
                // group alternative is checked only when _nodes is non-null and empty.
                if (_nodes == null ||
                    (_nodes.Count == 0 && !(_nodeGroups != null && _nodeGroups.Any())))
                    ThrowHelper.ThrowEmptyValueException(nameof(_nodes));
            }
            // Once any nodes or groups are chosen, every report type except FlatDeviceSummary
            // needs a non-zero system set. Zero can reach this point because the id constructor
            // and RefreshAsync assign the field without the setter's check.
            if ((_nodes != null && _nodes.Count > 0) || UseNodeGroup)
            {
                if (Report.Type != ReportType.FlatDeviceSummary)
                {
                    if (_measurePointSystems == 0)
                        throw new RallatroException("Если выбраны объекты учета, то необходимо задать типы систем снабжения.");
                }
            }
            var parameters = new EditReportGeneratingTaskRequestParameters
            {
                Task = new ReportGeneratingTaskObject()
            };

            // The id is sent only for a stored record. A new record's request carries no id and
            // goes to CreateAsync below.
            if (!IsNewRecord)
            {
                parameters.Task.Id = Id;
            }

            parameters.Task.Title = _title;
            parameters.Task.Schedule = _schedule.Model;

            // Copies the stored settings one to one. RegisterTemplateId is added to this object
            // later, only in the ParametersSheet/House case.
            parameters.Task.ReportingSettings = new ReportingTask
            {
                ReportId = _report.Id,
                MailSubject = _mailSubject,
                MailMessage = _mailMessage,
                NotifyMessage = _notifyMessage,
                MeasurePointSystems = _measurePointSystems,
                SaveReport = _saveReport,
                PackAttachments = _packAttachments,
                ReportSaveDirectory = _reportSaveDirectory,
                MailingEnabled = _mailingEnabled,
                MailingFileFormat = _mailingFileFormat,
                MailingFileSplitMode = _mailingFileSplitMode,
                OverwriteExistingFiles = _overwriteExistingFiles,
                RequiresApproval = _requiresApproval,
                SkipOnMissingData = _skipOnMissingData,
                NotifyTrusteeId = _notifyTrusteeId,
                ExportOptions = _exportOptions,
                MailList = _mailingList
            };

            parameters.Task.Signature = _sign ? new SignatureSettings { Sign = true } : null;

            // Node ids are left out for DriversSummary reports and whenever no node collection is
            // loaded.
            if (_report.Type != ReportType.DriversSummary && _nodes != null)
            {
                parameters.NodeIds = _nodes.Select(x => x.Id).ToArray();
            }

            if (_emailAccounts != null)
            {
                parameters.EmailAccountIds = _emailAccounts.Select(x => x.Id).ToArray();
            }

            if (_telegramAccounts != null)
            {
                parameters.TelegramAccountIds = _telegramAccounts.Select(x => x.Id).ToArray();
            }
            // Group ids are sent only when at least one group exists, matching the UseNodeGroup
            // check used in validation.
            if (UseNodeGroup)
            {
                parameters.NodeGroupIds = _nodeGroups.Select(x => x.Id).ToArray();
            }
            parameters.Task.Period = _period;

            if (_report.Type == ReportType.Balance)
            {
                parameters.Task.BalanceGroupIds = _balanceGroupIds;
            }

            if (_report.Type == ReportType.ParametersSheet && _report.Entity == ReportEntity.House)
            {
                parameters.Task.ReportingSettings.RegisterTemplateId = _registerTemplateId;
            }

            var reportingTasksClient = new AutoReportingTasksClient(Client);

            // Returns the client's task without awaiting it, so a caller sees the create or update
            // result when it awaits SaveCore.
            if (IsNewRecord)
            {
                return reportingTasksClient.CreateAsync(parameters);
            }
            return reportingTasksClient.UpdateAsync(Id, parameters);
        }

        protected override Task DeleteCore(bool force)
        {
            // Deletion uses the same edit permission as saving and does not check the deleted
            // state first.
            if (!Server.ReportGeneratingTasks.IsEditAllowed)
                throw new PermissionDeniedException("Редактирование задания формирование отчетов запрещено для текущего пользователя.");

            return Client.DeleteReportingTask(Id.ToId());
        }

        public override string ToString()
        {
            return Title;
        }

        /// <summary>
        /// Passes the current AvailableInfo, so the reload covers exactly the optional parts
        /// already loaded or assigned.
        /// </summary>
        public async Task RefreshAsync()
        {
            await RefreshAsync(AvailableInfo);
        }

        public async Task RefreshAsync(ReportGeneratingTaskInfoFlags flags)
        {
            EnsureNotDeleted();
            // A task must be deleted-checked and already stored, since the reload fetches it by
            // Id.
            EnsureCreated();

            // Fetches a separate instance through the manager and copies its fields into this one,
            // without going through the validating setters.
            var task = await Server.ReportGeneratingTasks.GetByIdAsync(Id, flags);
            _title = task.Title;
            _schedule = task.Schedule;
            _measurePointSystems = task.MeasurePointSystems;
            _report = task.Report;
            _mailSubject = task.MailSubject;
            _mailMessage = task.MailMessage;
            _notifyMessage = task.NotifyMessage;
            _mailingFileFormat = task.MailingFileFormat;
            _mailingFileSplitMode = task.MailingFileSplitMode;
            _saveReport = task.SaveReport;
            _packAttachments = task.PackAttachments;
            _reportSaveDirectory = task.ReportSaveDirectory;
            _mailingEnabled = task.MailingEnabled;
            _exportOptions = task.ExportOptions;
            _overwriteExistingFiles = task.OverwriteExistingFiles;
            _mailingList = task.MailingList;
            _requiresApproval = task.RequiresApproval;
            _skipOnMissingData = task.SkipOnMissingData;
            _notifyTrusteeId = task.NotifyTrusteeId;
            // _period is readonly, so its members are overwritten one by one instead of replacing
            // the object.
            _period.DataType = task.DataType;
            _period.Type = task.PeriodType;
            _period.StartDayOrHour = task.PeriodStartDayOrHour;
            _period.StartMonthOrDay = task.PeriodStartMonthOrDay;
            _period.EndDayOrHour = task.PeriodEndDayOrHour;
            _period.EndMonthOrDay = task.PeriodEndMonthOrDay;
            _period.LastDays = task.PeriodLastDays;
            _balanceGroupIds = task.BalanceGroupIds;
            _registerTemplateId = task.RegisterTemplateId;
            _sign = task.Sign;

            // Nodes and groups are taken only with the Nodes flag. Nodes goes through the setter,
            // which adds the flag to AvailableInfo, while groups are assigned to the field
            // directly.
            if (flags.HasFlag(ReportGeneratingTaskInfoFlags.Nodes))
            {
                Nodes = task._nodes;
                _nodeGroups = task._nodeGroups;
            }

            // Both account lists are replaced through their setters, which keeps the Accounts flag
            // set.
            if (flags.HasFlag(ReportGeneratingTaskInfoFlags.Accounts))
            {
                EmailAccounts = task.EmailAccounts;
                TelegramAccounts = task.TelegramAccounts;
            }
        }

        public override bool IsModified
        {
            get
            {
                // Combines the record's own flag with the schedule and whichever node and account
                // collections are loaded. Null collections count as unmodified.
                return base.IsModified ||
                    _schedule.IsModified ||
                    _nodes != null && _nodes.IsModified ||
                    _emailAccounts != null && _emailAccounts.IsModified ||
                    _telegramAccounts != null && _telegramAccounts.IsModified;
            }
        }

        protected override void SetUnmodified()
        {
            // Resets the record, the schedule and each loaded collection. The null-conditional
            // calls skip collections a server-built task may not have.
            base.SetUnmodified();
            _schedule.SetUnmodified();
            _nodes?.SetUnmodified();
            _emailAccounts?.SetUnmodified();
            _telegramAccounts?.SetUnmodified();
        }
    }
}
