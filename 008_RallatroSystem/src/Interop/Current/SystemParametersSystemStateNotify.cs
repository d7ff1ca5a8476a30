using Rallatro.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Represents an information from 'System state notifications' section.
    /// </summary>
    [RallatroSerializable]
    public class SystemParametersSystemStateNotify
    {
        /// <summary>
        /// Same shape as SystemParametersIncidentNotify: a schedule plus a mail list.
        /// </summary>
        public ScheduleObject Schedule;
        public MailListEntry[] MailList;
    }
}
