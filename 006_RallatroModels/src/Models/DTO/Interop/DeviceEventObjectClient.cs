/*
 * Device event record holding archive type, input and channel, time bounds, code, description,
 * duration and importance.
 */
using System;
using Rallatro.Core;
using Rallatro.Data;

namespace Rallatro.Interop
{
    /// <summary>
    /// Объект для клиентской библиотеки
    /// </summary>
    public class DeviceEventObjectClient
    {
        public DeviceEventArchiveType ArchiveType;
        public byte HeatLeadIn;
        public int ChannelNumber;
        /// <summary>
        /// Both time bounds are nullable, so an event may lack a start or an end.
        /// </summary>
        public DateTime? StartDateTime;
        public DateTime? EndDateTime;
        public int EventCode;
        public string Description;
        public int? Duration;
        /// <summary>
        /// The only member declared as a property; the rest are public fields.
        /// </summary>
        public DeviceEventImportance Importance { get; set; }
    }
}
