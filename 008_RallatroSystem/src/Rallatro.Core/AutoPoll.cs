using JetBrains.Annotations;
using Rallatro.Common;
using Rallatro.Data;
using Rallatro.Models;
using Rallatro.Poll;
using Rallatro.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using PollConnection = Rallatro.Models.PollConnection;
using PollTask = Rallatro.Models.PollTask;

namespace Rallatro.Core
{
    public class AutoPoll : INotifyPropertyChanged
    {
        private bool isModified;
        /// <summary>
        /// Indicates whether the properties have been modified.
        /// </summary>
        internal bool IsModified => isModified || Schedule.IsModified;

        /// <summary>
        /// The task ID.
        /// </summary>
        public int TaskId { get; private set; }

        private PollConnection _pollConnection;
        /// <summary>
        /// The currently active poll connection.
        /// </summary>
        public PollConnection PollConnection
        {
            get => _pollConnection;
            set
            {
                _pollConnection = value ?? throw new ArgumentNullException(nameof(value));
                isModified = true;
            }
        }
        /// <summary>
        /// Gets or sets the connection ID. If set, the <see cref="PollConnection"/> property becomes <see langword="null"/> and should be loaded separately from the server.
        /// </summary>
        public int PollConnectionId
        {
            get => _pollConnection?.Id ?? pollConnectionId;
            set
            {
                _pollConnection = null;
                pollConnectionId = value;
                isModified = true;
            }
        }
        private int pollConnectionId;

        /// <summary>
        /// The data kind being polled.
        /// </summary>
        public DeviceDataType RequestedDataMask
        {
            get => dataMask;
            set
            {
                dataMask = value;
                isModified = true;
            }
        }
        private DeviceDataType dataMask;

        /// <summary>
        /// The type of the communication link.
        /// </summary>
        public CommunicationLink CommLinkType
        {
            get => linkType;
            set
            {
                linkType = value;
                isModified = true;
            }
        }
        private CommunicationLink linkType;

        /// <summary>
        /// Indicates whether auto correction of transition of the summer time (Daylight Saving Time) or adjustment of the device clock is enabled.
        /// </summary>
        public bool PerformTimeCorrection
        {
            get => performTimeCorrection;
            set
            {
                performTimeCorrection = value;
                isModified = true;
            }
        }
        private bool performTimeCorrection;

        public bool IsGprsControllerStarted
        {
            get => _gprsControllerStarted;
            set
            {
                _gprsControllerStarted = value;
                SetModified();
            }
        }
        private bool _gprsControllerStarted;

        /// <summary>
        /// The maximum number of attempts the system tries to complete the task at the specified polling period.
        /// </summary>
        public int MaxAttempts
        {
            get => _maxAttempts;
            set
            {
                _maxAttempts = value;
                isModified = true;
            }
        }
        private int _maxAttempts;

        /// <summary>
        /// Returns or sets the task schedule.
        /// </summary>
        public Schedule Schedule
        {
            get => _schedule;
            set
            {
                _schedule = value ?? throw new ArgumentNullException(nameof(value));
                isModified = true;
            }
        }
        private Schedule _schedule = new Schedule();

        /// <summary>
        /// The interval of time between subsequent attempts to poll if the data was not received.
        /// </summary>
        public int NextAttemptDelay
        {
            get => nextAttemptDelay;
            set
            {
                nextAttemptDelay = value;
                isModified = true;
            }
        }
        private int nextAttemptDelay;

        /// <summary>
        /// The task priority.
        /// </summary>
        public PollTaskPriority Priority
        {
            get => priority;
            set
            {
                priority = value;
                isModified = true;
            }
        }
        private PollTaskPriority priority;

        /// <summary>
        /// Gets the measure points vinculated to the task.
        /// </summary>
        public IReadOnlyCollection<PollTaskMeasurePoint> MeasurePoints { get; }

        /// <summary>
        /// The date from which the task executes.
        /// </summary>
        public DateTime StartPollDate
        {
            get => startDate;
            set
            {
                startDate = value;
                isModified = true;
            }
        }
        private DateTime startDate = DateTime.Now;

        public PollConnection BackupPollConnection
        {
            get => _backupPollConnection;
            set
            {
                _backupPollConnection = value;
                isModified = true;
            }
        }
        private PollConnection _backupPollConnection;

        /// <summary>
        /// Time of day for starting the backup poll.
        /// </summary>
        public short BackupPollStartTime
        {
            get => _backupPollStarTime;
            set
            {
                _backupPollStarTime = value;
                isModified = true;
            }
        }
        private short _backupPollStarTime;

        /// <summary>
        /// Indicates that the current auto poll is default.
        /// </summary>
        public bool IsDefault
        {
            get => _isDefault;
            set
            {
                _isDefault = value;
                SetModified();
            }
        }
        private bool _isDefault;

        /// <summary>
        /// Continuous auto poll.
        /// </summary>
        public bool IsContinuous
        {
            get => _isContinuous;
            set
            {
                _isContinuous = value;
                SetModified();
            }
        }
        private bool _isContinuous;

        /// <summary>
        /// Interval of time between start of continuous auto polls.
        /// </summary>
        public TimeSpan ContinuousPollInterval
        {
            get => _continuousPollInterval;
            set
            {
                _continuousPollInterval = value;
                SetModified();
            }
        }
        private TimeSpan _continuousPollInterval;

        /// <summary>
        /// Allowed polling window for all attempts of all measure points.
        /// </summary>
        public int? AttemptsWindowMinutes
        {
            get => _attemptsWindowMinutes;
            set
            {
                _attemptsWindowMinutes = value;
                isModified = true;
            }
        }
        private int? _attemptsWindowMinutes;

        internal void SetUnmodified()
        {
            isModified = false;
            Schedule.SetUnmodified();
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void SetModified([CallerMemberName]string propertyName = null)
        {
            isModified = true;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public AutoPoll([NotNull] PollTask pollTask)
        {
            if (pollTask == null)
                throw new ArgumentNullException(nameof(pollTask));

            this.TaskId = pollTask.Id;
            this.Schedule = new Schedule(pollTask.Schedule)
            {
                IsEnabled = true
            };
            if (pollTask.MeasurePoints != null)
                this.MeasurePoints = new List<PollTaskMeasurePoint>(pollTask.MeasurePoints).AsReadOnly();

            SetUnmodified();
        }

        public AutoPoll() { }
    }
}
