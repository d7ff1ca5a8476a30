using Rallatro.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Represents an information from 'Database backup' section.
    /// </summary>
    [RallatroSerializable]
    public class SystemParametersBackupDatabase
    {
        /// <summary>
        /// BackupDirectory is paired with a ScheduleObject.
        /// </summary>
        public ScheduleObject Schedule;
        public string BackupDirectory;
    }
}
