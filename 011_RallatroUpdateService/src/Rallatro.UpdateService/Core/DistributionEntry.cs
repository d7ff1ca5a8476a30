/*
 * Holds the fixed pair of processor architecture and relative location that identifies one
 * distributable file, and prints that pair joined by a backslash.
 */
using System;

namespace Rallatro.UpdateService.Core
{
    internal class DistributionEntryBase
    {
        public ProcessorArchitectureType ProcessorArchitecture { get; private set; }

        public string Location { get; private set; }

        public DistributionEntryBase(ProcessorArchitectureType processorArchitecture, string location)
        {
            this.ProcessorArchitecture = processorArchitecture;
            this.Location = location;
        }

        public override string ToString()
        {
            // The downloader uses this text as the entry's name in its log and error messages.
            return String.Format(@"{0}\{1}", this.ProcessorArchitecture, this.Location);
        }
    }
}
