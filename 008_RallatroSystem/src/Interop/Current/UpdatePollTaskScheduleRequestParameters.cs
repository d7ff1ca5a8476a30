/*
 * Serializable request that updates a poll task's retry limits and schedule; its schedule fields
 * mirror ScheduleObject but use plain byte and short types.
 */
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class UpdatePollTaskScheduleRequestParameters
    {
        public int TaskId;
        public int NextAttemptDelay;
        public byte MaxAttempts;
        public byte FreqType;
        public byte FreqInterval;
        public short StartTime;
        public short RetryInterval;
        public short EndTime;
    }
}
