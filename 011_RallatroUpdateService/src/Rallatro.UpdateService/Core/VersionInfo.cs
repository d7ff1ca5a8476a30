/*
 * Immutable record of build number, version text and date, checked on construction.
 * UpdateInstaller passes it to InstalledProduct.SetVersion after the database and file updates.
 */
using System;

namespace Rallatro.UpdateService.Core
{
    public class VersionInfo
    {
        public int Build { get; private set; }

        public string Version { get; private set; }

        public DateTime Date { get; private set; }

        public VersionInfo(int build, string version, DateTime date)
        {
            if (build <= 0)
                throw new ArgumentException("Номер сборки задан неверно.", "build");
            this.Build = build;

            if (version == null)
                throw new ArgumentNullException("version");
            if (version.Trim().Length == 0)
                throw new ArgumentException("Версия задана неверно.", "version");
            this.Version = version;

            // default(DateTime) equals DateTime.MinValue, so an unset date is rejected.
            if (date == DateTime.MinValue)
                throw new ArgumentException("Дата задана неверно.", "date");
            this.Date = date;
        }

        public override string ToString()
        {
            // For example, version "2.1" with build 150 gives "2.1 (сборка 150) от " followed by
            // the date in the current culture's format.
            return String.Format("{0} (сборка {1}) от {2}", this.Version, this.Build, this.Date);
        }
    }
}
