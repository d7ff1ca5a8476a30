using System;

namespace Rallatro.Models
{
    /// <summary>
    /// Record about poll session dump
    /// </summary>
    public class PollSessionDumpRecord
    {
        /// <summary>
        /// Id of the poll session descibed by the record
        /// </summary>
        public int PollSessionId
        {
            get;
            set;
        }

        /// <summary>
        /// Number of microseconds elapsed from the start of the poll session
        /// </summary>
        public long Ticks
        {
            // Microseconds, not .NET ticks of 100 ns: 1500000 means 1.5 s after the session start.
            get;
            set;
        }

        /// <summary>
        /// Date Time
        /// </summary>
        public DateTime DateTime
        {
            get;
            set;
        }

        /// <summary>
        /// Direction in on which communication occured
        /// </summary>
        public DumpDirection Direction
        {
            get;
            set;
        }

        /// <summary>
        /// True if data is ASCII text, false if it is binary
        /// </summary>
        public bool IsAscii
        {
            get;
            set;
        }

        /// <summary>
        /// Dump data
        /// </summary>
        public byte[] Data
        {
            // Defaults to an empty array, so Data is never null on a new instance.
            get;
            set;
        } = System.Array.Empty<byte>();
    }
}
