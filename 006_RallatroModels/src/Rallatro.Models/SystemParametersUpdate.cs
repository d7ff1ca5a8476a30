/*
 * Holds updater settings: the database backup mode and a schedule, which is a public field rather
 * than a property.
 */
using Rallatro.Administration;
using Rallatro.Models.Annotations;

namespace Rallatro.Models
{
    [DocIgnore]
    public class SystemParametersUpdate
    {
        public DataBaseBackupMode UpdaterDataBaseBackupMode { get; set; }

        public Schedule Schedule;
    }
}
