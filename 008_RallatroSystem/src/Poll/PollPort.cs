/*
 * Wraps one poll port record from the server and keeps every edit in a model object that is later
 * sent back on save. Each editable setter first calls EnsureNotDeleted, then checks its value
 * where a limit exists, writes the model and reports the property name to SetModified. The group
 * and the listen address are kept in their own fields, and the listen address is written into the
 * model as text only inside SaveCore. State is computed on every read from the blocking,
 * activation, enabled and session fields. Save, delete, unblock and the GSM statistics query are
 * each passed to the HTTP client, and the statistics reply is turned into record and session
 * objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Rallatro.Common;
using Rallatro.Core;
using Rallatro.Http;
using Rallatro.Http.Api;
using Rallatro.Http.Poll;
using Rallatro.Interop;
using Rallatro.Models;
using Rallatro.Serialization.Extensions;
using Rallatro.Utils;
using PollPortModel = Rallatro.Models.PollPort;

namespace Rallatro.Poll
{
    /// <summary>
    /// Most persisted values are read and written through _model, so a getter always shows what the
    /// next save will send, apart from the listen address, which is converted only in SaveCore.
    /// </summary>
    public class PollPort : EditableRecord
    {
        /// <summary>
        /// Title is checked against this limit in its setter and in the title constructor, for
        /// example a 51-character title throws ArgumentException.
        /// </summary>
        public const int MaxTitleLength = 50;
        /// <summary>
        /// Applied only by the DialPrefix setter.
        /// </summary>
        public const int MaxDialPrefixLength = 10;
        /// <summary>
        /// Applied only by the Comment setter.
        /// </summary>
        public const int MaxCommentLength = 200;

        /// <summary>
        /// The view constructor takes view.Port, and the title constructor builds a new model with
        /// default values.
        /// </summary>
        private readonly PollPortModel _model;
        /// <summary>
        /// Parsed from the model text in the view constructor and turned back into text only during
        /// SaveCore for IP ports.
        /// </summary>
        private IPAddress gprsListenIPAddress;
        private PollPortGroup group;

        /// <summary>
        /// Used to turn stored seconds into whole minutes, both for the tariff remainder and for
        /// GSM call durations.
        /// </summary>
        private const int SecondsInMinute = 60; // Кол-во секунд в 1 минуте

        public string Title
        {
            get { return _model.Title; }
            set
            {
                EnsureNotDeleted();

                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                // A title made only of spaces is rejected, but spaces around real text are kept
                // and count toward the length check below.
                if (value.Trim().Length == 0)
                {
                    ThrowHelper.ThrowEmptyValueException("value");
                }

                if (value.Length > MaxTitleLength)
                {
                    throw new ArgumentException(String.Format("Длина наименования не может превышать {0} символов.", MaxTitleLength), "value");
                }

                _model.Title = value;
                SetModified(nameof(Title));
            }
        }

        public string SerialPortDeviceName
        {
            get { return _model.DeviceName; }
            set
            {
                EnsureNotDeleted();
                _model.DeviceName = value;
                SetModified(nameof(SerialPortDeviceName));
            }
        }

        public bool IsEnabled
        {
            get { return _model.Enabled; }
            set
            {
                EnsureNotDeleted();
                _model.Enabled = value;
                SetModified(nameof(IsEnabled));
            }
        }

        public string DialPrefix
        {
            get { return _model.DialPrefix; }
            set
            {
                EnsureNotDeleted();

                // Null is rejected but an empty prefix is allowed, which is also the default for a
                // new port.
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                if (value.Length > MaxDialPrefixLength)
                {
                    throw new ArgumentException($"Длина префикса набора номера не может превышать {MaxDialPrefixLength} символов.", nameof(value));
                }

                _model.DialPrefix = value;
                SetModified(nameof(DialPrefix));
            }
        }

        public CommunicationLink CommLinkType
        {
            get { return _model.CommLinkType; }
            set
            {
                EnsureNotDeleted();
                _model.CommLinkType = value;
                SetModified(nameof(CommLinkType));
            }
        }

        public ModemModel ModemModel
        {
            get { return _model.ModemModel; }
            set
            {
                EnsureNotDeleted();
                _model.ModemModel = value;
                SetModified(nameof(ModemModel));
            }
        }

        /// <summary>
        /// Only whether this has a value matters to IsBlocked and State; the stored date is never
        /// compared with the current time.
        /// </summary>
        public DateTime? BlockTimeout
        {
            get { return _model.BlockTimeout; }
            set
            {
                EnsureNotDeleted();
                _model.BlockTimeout = value;
                SetModified(nameof(BlockTimeout));
            }
        }

        public string BlockReason
        {
            get { return _model.BlockReason; }
            set
            {
                EnsureNotDeleted();
                _model.BlockReason = value;
                SetModified(nameof(BlockReason));
            }
        }

        public bool IsBlocked
        {
            // A port with any BlockTimeout, even a past one, reports Blocked until the value is
            // cleared.
            get { return BlockTimeout.HasValue; }
        }

        public bool IsActivated
        {
            get { return _model.IsActivated; }
        }

        public IPAddress GprsListenIpAddress
        {
            get { return gprsListenIPAddress; }
            set
            {
                EnsureNotDeleted();
                gprsListenIPAddress = value;
                SetModified(nameof(GprsListenIpAddress));
            }
        }

        public ushort GprsListenPort
        {
            get { return _model.GprsListenPort; }
            set
            {
                EnsureNotDeleted();
                _model.GprsListenPort = value;
                SetModified(nameof(GprsListenPort));
            }
        }

        public InternetProtocol GprsProtocol
        {
            get { return _model.GprsProtocol; }
            set
            {
                EnsureNotDeleted();
                _model.GprsProtocol = value;
                SetModified(nameof(GprsProtocol));
            }
        }

        /// <summary>
        /// In CalcPollPortState a value of 0 means no limit, so an IP port with 0 never becomes
        /// Busy.
        /// </summary>
        public short MaxConnectionsCount
        {
            get { return _model.MaxConnectionsCount; }
            set
            {
                EnsureNotDeleted();
                _model.MaxConnectionsCount = value;
                SetModified(nameof(MaxConnectionsCount));
            }
        }

        public PollPortGroup Group
        {
            get { return group; }
            set
            {
                EnsureNotDeleted();
                group = value;
                // A null group clears GroupId in the model, so the port is saved without a group.
                _model.GroupId = value?.Id;
                SetModified(nameof(Group));
            }
        }

        public BillingModel BillingModel
        {
            get { return _model.BillingModel; }
            set
            {
                EnsureNotDeleted();
                _model.BillingModel = value;
                SetModified(nameof(BillingModel));
            }
        }

        /// <summary>
        /// Кол-во минут, включенных в тарифный план.
        /// </summary>
        public int TariffPlanIncludedMinutes
        {
            get { return _model.TariffPlanIncludedMinutes; }
            set
            {
                EnsureNotDeleted();
                _model.TariffPlanIncludedMinutes = value;
                SetModified(nameof(TariffPlanIncludedMinutes));
            }
        }

        /// <summary>
        /// Кол-во оставшихся минут тарифного плана.
        /// </summary>
        public int TariffPlanRestMinutes
        {
            // Seconds are stored, and integer division drops the remainder, for example 150
            // seconds reads as 2 minutes.
            get { return _model.TariffPlanRestSeconds / SecondsInMinute; }
            set
            {
                EnsureNotDeleted();
                // Setting 3 stores 180 seconds, so any leftover seconds already stored are
                // replaced; values above 35791394 exceed int range once multiplied by 60.
                _model.TariffPlanRestSeconds = value * SecondsInMinute;
                SetModified(nameof(TariffPlanRestMinutes));
            }
        }

        /// <summary>
        /// День обновления минут тарифного плана (1-31).
        /// </summary>
        public byte TariffPlanRestoreDay
        {
            get { return _model.TariffPlanRestoreDay; }
            set
            {
                EnsureNotDeleted();

                // Any day from 1 to 31 is accepted whatever the month, and 0 or 32 throws
                // ArgumentOutOfRangeException.
                if (value < 1 || value > 31)
                {
                    throw new ArgumentOutOfRangeException(nameof(value));
                }

                _model.TariffPlanRestoreDay = value;
                SetModified(nameof(TariffPlanRestoreDay));
            }
        }

        /// <summary>
        /// Признак блокировки сеансов связи по исчерпанию минут тарифного плана.
        /// </summary>
        public bool BlockWhenMinutesExpired
        {
            get { return _model.BlockWhenMinutesExpired; }
            set
            {
                EnsureNotDeleted();
                _model.BlockWhenMinutesExpired = value;
                SetModified(nameof(BlockWhenMinutesExpired));
            }
        }

        /// <summary>
        /// Признак программного контроля несущей.
        /// </summary>
        public bool SoftwareCarrierControl
        {
            get { return _model.SoftwareCarrierControl; }
            set
            {
                EnsureNotDeleted();
                _model.SoftwareCarrierControl = value;
                SetModified(nameof(SoftwareCarrierControl));
            }
        }

        /// <summary>
        /// Текст описания порта опроса.
        /// </summary>
        public string Comment
        {
            get { return _model.Comment; }
            set
            {
                EnsureNotDeleted();

                // Null is rejected, while an empty comment is allowed up to the 200-character
                // limit.
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                if (value.Length > MaxCommentLength)
                {
                    throw new ArgumentException($"Длина описания порта опроса не может превышать {MaxCommentLength} символов.", nameof(value));
                }

                _model.Comment = value;
                SetModified(nameof(Comment));
            }
        }

        /// <summary>
        /// Количество существующих и ожидающих создания сеансов связи для данного порта опроса.
        /// </summary>
        public int PollSessionCount
        {
            // Set by the view constructor from the length of the session info array; later writes
            // to this property and to PollPortSessionsInfo do not update each other.
            get { return pollSessionCount; }
            set
            {
                EnsureNotDeleted();
                pollSessionCount = value;
                SetModified(nameof(PollSessionCount));
            }
        }

        private int pollSessionCount;

        /// <summary>
        /// Информация о существующих и ожидающих создания сеансах связи для данного порта опроса.
        /// </summary>
        public PollPortSessionInfo[] PollPortSessionsInfo
        {
            get { return pollPortSessionsInfo; }
            set
            {
                EnsureNotDeleted();
                pollPortSessionsInfo = value;
                SetModified(nameof(PollPortSessionsInfo));
            }
        }

        private PollPortSessionInfo[] pollPortSessionsInfo;

        /// <summary>
        /// Read-only snapshot of one session; the manager creates one only for sessions whose task
        /// id and port id are both present.
        /// </summary>
        public class PollPortSessionInfo
        {
            public int Id { get; private set; }
            public int TaskId { get; private set; }
            public string TaskTitle { get; private set; }
            public int PollPortId { get; private set; }

            public PollPortSessionInfo(int id, int taskId, string taskTitle, int pollPortId)
            {
                Id = id;
                TaskId = taskId;
                TaskTitle = taskTitle;
                PollPortId = pollPortId;
            }
        }

        private PollService pollService;
        public PollService PollService
        {
            get { return pollService; }
            set
            {
                // Unlike the other setters, this one does not call EnsureNotDeleted; it rejects
                // null and copies the service id into the model.
                this.pollService = value ?? throw new ArgumentNullException(nameof(value));
                _model.PollServiceId = value.Id;
                SetModified(nameof(PollService));
            }
        }

        public PollPortState State
        {
            get { return CalcPollPortState(); }
        }

        /// <summary>
        /// The checks run in a fixed order, so the first match wins: a port that is both blocked
        /// and disabled reports Blocked, and a disabled port with sessions reports Disabled rather
        /// than Busy.
        /// </summary>
        private PollPortState CalcPollPortState()
        {
            if (IsBlocked)
            {
                return PollPortState.Blocked;
            }

            if (!IsActivated)
            {
                return PollPortState.NotActivated;
            }

            if (!IsEnabled)
            {
                return PollPortState.Disabled;
            }

            if (CommLinkType == CommunicationLink.Ip)
            {
                // An IP port can hold several connections, so it is Busy only when the count
                // equals a nonzero limit, for example limit 5 with 5 sessions; with 4 sessions it
                // is Ready.
                if (MaxConnectionsCount != 0 && PollSessionCount == MaxConnectionsCount)
                {
                    return PollPortState.Busy;
                }
            }
            else if (PollSessionCount > 0)
            {
                // On every other link type a single session makes the port Busy.
                return PollPortState.
                    Busy;
            }

            return PollPortState.Ready;
        }

        public float? SignalLevel
        {
            get { return _model.LastSignalLevelPercent; }
            // The internal setter writes the model without EnsureNotDeleted or SetModified, so a
            // signal update alone does not mark the record changed.
            internal set
            {
                _model.LastSignalLevelPercent = value;
            }
        }

        /// <summary>
        /// Both status strings come only from the view constructor and stay null for a port built
        /// from a title.
        /// </summary>
        public string PollSessionsStatus { get; }
        public string OnlineModemsStatus { get; }

        /// <summary>
        /// Builds a port for an existing record: the base gets the view id, and the session count
        /// is taken from the session info array, or 0 when it is null.
        /// </summary>
        internal PollPort(PollPortView view, PollPortGroup group, PollPortSessionInfo[] pollPortSessionsInfo, PollService pollService, RallatroServer server)
            : base(view.Id, server)
        {
            this._model = view.Port;
            OnlineModemsStatus = view.OnlineModemsStatus;
            PollSessionsStatus = view.PollSessionsStatus;
            this.pollService = pollService;
            this.group = group;

            if (!string.IsNullOrEmpty(_model.GprsListenIpAddress))
            {
                // IPAddress.Parse throws FormatException on text it cannot read; a null or empty
                // string leaves the address null.
                this.gprsListenIPAddress = IPAddress.Parse(_model.GprsListenIpAddress);
            }

            this.pollPortSessionsInfo = pollPortSessionsInfo;
            this.pollSessionCount = pollPortSessionsInfo != null ? pollPortSessionsInfo.Length : 0;
        }

        /// <summary>
        /// Builds a new, unsaved port with TCP as the GPRS protocol and empty strings for the
        /// listen address and dial prefix, then marks the whole record modified.
        /// </summary>
        internal PollPort(string title, RallatroServer server)
            : base(server)
        {
            if (title == null)
            {
                throw new ArgumentNullException(nameof(title));
            }

            // Only an empty string is rejected here, whereas the Title setter also rejects a title
            // made only of spaces.
            if (title.Length == 0)
            {
                ThrowHelper.ThrowEmptyValueException("title");
            }

            if (title.Length > MaxTitleLength)
            {
                throw new ArgumentException(String.Format("Длина наименования не может превышать {0} символов.", MaxTitleLength), "value");
            }

            _model = new PollPortModel()
            {
                Title = title,
                GprsProtocol = InternetProtocol.Tcp,
                GprsListenIpAddress = string.Empty,
                DialPrefix = string.Empty
            };

            SetModified();
        }

        /// <summary>
        /// Checks the current user's edit right on every save, then fills in derived model values
        /// before choosing update or create from IsNewRecord.
        /// </summary>
        protected override Task<BaseSaveResponseParameters> SaveCore(SaveOptions options)
        {
            if (!Server.PollPorts.IsEditAllowed)
            {
                throw new PermissionDeniedException("Редактирование порта опроса запрещено для текущего пользователя.");
            }

            // A null options object or one without Force set is sent as false.
            var force = options?.Force ?? false;

            if (!IsNewRecord)
            {
                // The model id is set from the record id only for existing records, so the update
                // request names the right port.
                _model.Id = Id;
            }

            if (CommLinkType == CommunicationLink.Ip)
            {
                // An IP port is always saved with the Internet modem model, whatever was set
                // before; this writes the model directly without SetModified.
                _model.ModemModel = ModemModel.Internet;
            }

            if (CommLinkType == CommunicationLink.Ip)
            {
                if (gprsListenIPAddress == null || gprsListenIPAddress == IPAddress.None || gprsListenIPAddress == IPAddress.IPv6None)
                {
                    _model.GprsListenIpAddress = IPAddress.Any.ToString();
                }
                else
                {
                    _model.GprsListenIpAddress = gprsListenIPAddress.ToString();
                }
            }

            if (!IsNewRecord)
            {
                return Client.UpdatePollPort(_model, force);
            }
            else
            {
                return Client.CreatePollPort(_model, force);
            }
        }

        protected override Task DeleteCore(bool force)
        {
            // The permission check runs before EnsureCreated and EnsureNotDeleted, so a user
            // without the right gets PermissionDeniedException even for an unsaved port.
            if (!Server.PollPorts.IsEditAllowed)
            {
                throw new PermissionDeniedException("Редактирование порта опроса запрещено для текущего пользователя.");
            }

            EnsureCreated();
            EnsureNotDeleted();

            return Client.DeletePollPort(Id.ToId());
        }

        /// <summary>
        /// Rejects a start date later than the end date and any port whose link is not GSM, then
        /// asks the server for daily statistics and the sessions in the range.
        /// </summary>
        public async Task<PollPortGsmStatistics> GetGsmStatisticsAsync(DateTime startDate, DateTime endDate)
        {
            if (startDate > endDate)
            {
                ThrowHelper.ThrowStartDateIsGreaterThanEndDateException(startDate, endDate);
            }

            if (CommLinkType != CommunicationLink.Gsm)
            {
                throw new NotSupportedException("Статистика по GSM-вызовам может быть получена только для порта опроса с каналом связи GSM.");
            }

            var client = new PollPortsClient(Client);
            // BaseUtcOffset ignores daylight saving, and TimeSpan text for UTC+3 is 03:00:00,
            // which is what the server receives.
            var timeZone = TimeZoneInfo.Local.BaseUtcOffset.ToString();

            var response = await client.GetStatisticsByIdAsync(this.Id, startDate, endDate, timeZone).ConfigureAwait(false);
            var statistics = CreateGsmStatisticsArrayFromInteropObjects(response.Statistics);
            // Sessions are built with this port as their owner, and the nodes come from the same
            // reply.
            var pollSessions = CreatePollSessionArrayFromInteropObjects(response.PollSessions, response.Nodes, this);

            return new PollPortGsmStatistics(statistics, pollSessions);
        }

        public override string ToString()
        {
            // PollService must be set; a port built from a title has none until PollService is
            // assigned. An example result is Service :: Port (Group).
            var title = PollService.Title + " :: " + Title;

            if (Group != null)
            {
                title += " (" + Group.Title + ")";
            }

            return title;
        }

        private PollPortGsmStatisticsRecord[] CreateGsmStatisticsArrayFromInteropObjects(PollPortStatistics[] objArray)
        {
            var statsList = new List<PollPortGsmStatisticsRecord>(objArray.Length);

            foreach (var objStats in objArray)
            {
                // Total seconds become whole minutes by truncation, for example 125 seconds gives
                // 2.
                statsList.Add(new PollPortGsmStatisticsRecord(objStats.Date, objStats.CallCount, objStats.TotalCallsDuration / SecondsInMinute));
            }

            return statsList.ToArray();
        }

        private PollSession[] CreatePollSessionArrayFromInteropObjects(IEnumerable<Models.PollSession> pollSessions, Models.Node[] nodes, PollPort pollPort)
        {
            // ToDictionary throws ArgumentException if the reply lists the same node id twice.
            var nodesDict = Server.Nodes.NodeObjectArrayToNodeArray(nodes).ToDictionary(n => n.Id);
            var sessionsList = new List<PollSession>();

            foreach (var ps in pollSessions)
            {
                Core.Node node = null;
                if (ps.NodeId != null)
                {
                    // A session whose NodeId is not among the returned nodes makes the indexer
                    // throw KeyNotFoundException, while sessions with no NodeId get a null node.
                    node = nodesDict[ps.NodeId.Value];
                }

                var session = new PollSession(ps, pollPort, node, null, Server);
                sessionsList.Add(session);
            }

            return sessionsList.ToArray();
        }

        /// <summary>
        /// Снимает блокировку порта опроса.
        /// </summary>
        /// <remarks>
        /// Значения для свойств <see cref="BlockReason"/> и <see cref="BlockTimeout"/> в самом экземпляре <see cref="PollPort"/> сбрасываются.
        /// </remarks>
        /// <exception cref="InvalidOperationException">Порт опроса не заблокирован.</exception>
        public Task UnblockAsync()
        {
            // The check uses the local BlockTimeout as last loaded or set, and the request that
            // follows sends only the port id.
            if (!IsBlocked)
            {
                throw new InvalidOperationException("Порт опроса не заблокирован.");
            }

            return Client.UnblockPollPort(Id.ToId());
        }

        /// <summary>
        /// Позволяет асинхронно получить информацию о рабочих сессиях, созданных данным портом опроса.
        /// </summary>
        public Task<PollSession[]> GetPollSessionsAsync()
        {
            // The query is done by the session manager, with this port as its filter.
            return Server.PollSessions.GetPollSessionListByPortAsync(this);
        }
    }
}
