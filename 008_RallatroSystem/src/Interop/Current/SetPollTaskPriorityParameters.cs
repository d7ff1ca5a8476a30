/*
 * Serializable request that sets the priority of a poll task given by its id.
 */
using Rallatro.Serialization;
using Rallatro.Common;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class SetPollTaskPriorityParameters
    {
        public int TaskId;
        public PollTaskPriority Priority;
    }
}
