/*
 * Serializable notice that a poll task changed state. It carries the task period, the new state
 * and attempt number, and the nullable start time, end time and result code of the last attempt.
 */
using System;
using Rallatro.Serialization;
using Rallatro.Common;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class PollTaskStateChangedNotifyParams
    {
        public int TaskId;
        public DateTime StartDateTime;
        public DateTime EndDateTime;
        public PollTaskState State;
        public byte Attempt;
        public DateTime? LastAttemptTime;
        public DateTime? LastAttemptEndTime;
        public int? LastAttemptResultCode;
    }
}
