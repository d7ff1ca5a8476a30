/*
 * Row in the SystemLog table with a timestamp, an importance level, a message and an optional
 * event type.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Rallatro.Logging;

namespace Rallatro.Models
{
    [Table("SystemLog")]
    public class SystemLogRecord
    {
        /// <summary>
        /// The type is written as System.DateTime because the property name hides the DateTime type
        /// inside this class.
        /// </summary>
        public System.DateTime DateTime { get; set; }

        public Importance Importance { get; set; }

        public string Message { get; set; }

        /// <summary>
        /// Defaults to None, but because the property is nullable it can still be set to null
        /// explicitly.
        /// </summary>
        public SystemLogEventId? EventType { get; set; } = SystemLogEventId.None;
    }
}
