/*
 * Carries one device error for submission: its time, data and archive type, channel, code, and an
 * optional duration and importance, plus a text description.
 */
using System;
using Rallatro.Core;
using Rallatro.Data;

namespace Rallatro.Interop
{
    public class DeviceErrorRequestV1
    {
        public DateTime DateTime { get; set; }

        public DeviceDataType DataType { get; set; }

        public string Description { get; set; }

        public DeviceEventArchiveType? ArchiveType { get; set; }

        public int ChannelNumber { get; set; }

        public int Code { get; set; }

        public int? DurationSeconds { get; set; } = null;

        public DeviceEventImportance? Importance { get; set; } = null;

        /// <summary>
        /// The description is the only constructor argument; every other field is set afterwards.
        /// </summary>
        public DeviceErrorRequestV1(string description)
        {
            Description = description;
        }
    }
}
