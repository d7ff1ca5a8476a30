/*
 * Adds the file's type, expected byte size and checksum to the architecture-and-location key. The
 * downloader checks files on disk against these values, and UpdateInformation compares them to
 * find conflicting duplicates.
 */
using System;

namespace Rallatro.UpdateService.Core
{
    internal class UpdateDistributionEntry : DistributionEntryBase
    {
        public UpdateDistributionType Type { get; private set; }

        public long Size { get; private set; }

        public byte[] Checksum { get; private set; }

        public UpdateDistributionEntry(ProcessorArchitectureType processorArchitecture, string location, UpdateDistributionType type, long size, byte[] checksum) 
            : base(processorArchitecture, location)
        {
            this.Type = type;
            this.Size = size;
            this.Checksum = checksum;
        }
    }
}
