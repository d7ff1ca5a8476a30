/*
 * Describes one product or plugin file: its relative name, its timestamp and the distribution
 * entry that supplies its content. It also carries settable Run and RunArgs values, which
 * UpdateInstaller uses to launch product files after installation.
 */
using System;

namespace Rallatro.UpdateService.Core
{
    internal class UpdateFileInformation
    {
        public string Name { get; private set; }

        public DateTime LastWriteTime { get; private set; }

        public UpdateDistributionEntry Distribution { get; private set; }

        public bool Run { get; set; }

        public string RunArgs { get; set; }

        public UpdateFileInformation(string fileName, DateTime lastWriteTime, UpdateDistributionEntry distribution)
        {
            if (fileName == null)
                throw new ArgumentNullException("fileName");

            // Names made only of whitespace are rejected as well as empty ones;
            // UpdatePluginInformation checks only for empty.
            if (fileName.Trim().Length == 0)
                throw new ArgumentException("Имя файла не может быть пустым.", "fileName");

            if (distribution == null)
                throw new ArgumentNullException("distribution");

            this.Name = fileName;
            this.LastWriteTime = lastWriteTime;
            this.Distribution = distribution;
        }

        public override string ToString()
        {
            return this.Name;
        }
    }
}
