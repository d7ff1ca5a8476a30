/*
 * Describes one plugin by identifier, file name and version text, together with the distribution
 * entry that supplies it. ToString shows only the file name.
 */
using System;

namespace Rallatro.UpdateService.Core
{
    internal class UpdatePluginInformation
    {
        public Guid Identifier { get; private set; }

        public string FileName { get; private set; }

        public string Version { get; private set; }

        public UpdateDistributionEntry Distribution { get; private set; }

        public UpdatePluginInformation(Guid identifier, string fileName, string version, UpdateDistributionEntry distribution)
        {
            if (fileName == null)
                throw new ArgumentNullException("fileName");

            // Only the empty string is rejected here; a name made only of whitespace passes.
            if (fileName.Length == 0)
                throw new ArgumentException("Имя файла не может быть пустым.", "fileName");

            // Version must be non-null but may be empty. It is kept as text and not parsed.
            if (version == null)
                throw new ArgumentNullException("version");

            if (distribution == null)
                throw new ArgumentNullException("distribution");

            this.Identifier = identifier;
            this.FileName = fileName;
            this.Version = version;
            this.Distribution = distribution;
        }

        public override string ToString()
        {
            return this.FileName;
        }
    }
}
