using Rallatro.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Represents an information from 'Incident notifications' section.
    /// </summary>
    [RallatroSerializable]
    public class SystemParametersIncidentNotify
    {
        public ScheduleObject Schedule;
        public MailListEntry[] MailList;
    }
}
