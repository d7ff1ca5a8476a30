using Rallatro.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Represents an information from 'Update' section.
    /// </summary>
    [RallatroSerializable]
    public class SystemParametersUpdate
    {
        /// <summary>
        /// Holds only the update schedule.
        /// </summary>
        public ScheduleObject Schedule;
    }
}
