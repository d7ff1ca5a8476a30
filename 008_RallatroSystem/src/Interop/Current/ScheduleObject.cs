/*
 * Serializable schedule settings, which are disabled by default and run every day at an interval
 * of 1.
 */
using System;
using Rallatro.Serialization;
using Rallatro.Core;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class ScheduleObject
    {
        public Boolean Enabled = false;

        public FrequencyType FreqType = FrequencyType.EveryDay;

        public Byte FreqInterval = 1;

        public Int16 StartTime = 0;

        public Int16 RetryInterval = 0;

        /// <summary>
        /// Times count minutes from midnight: 23*60+59 = 1439 is the last minute of the day, so the
        /// default window runs from 0 to 1439.
        /// </summary>
        public Int16 EndTime = 23 * 60 + 59;
    }
}
