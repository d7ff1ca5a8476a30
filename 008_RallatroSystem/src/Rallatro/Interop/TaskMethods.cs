/*
 * Holds a task as an identifier, a title and a schedule object.
 */
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class TaskObject
    {
        public int Id;
        public string Title;
        public ScheduleObject Schedule;
    };
}
