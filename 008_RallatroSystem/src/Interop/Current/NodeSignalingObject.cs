/*
 * Serializable description of a signal on a node, tied to a controller and a dry contact number.
 * It holds an incident importance and message for when the signal is set and another pair for when
 * it is unset, plus the current state.
 */
using Rallatro.Core;
using Rallatro.Diag;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class NodeSignalingObject
    {
        public int Id { get; set; }

        public int NodeId;

        public NodeSignalingState CurrentState;

        public string SignalTitle { get; set; }
       
        public int ControllerId { get; set; }
        
        public byte DryContactNumber { get; set; }

        public IncidentImportance IncidentImportanceSet { get; set; }
       
        public string IncidentMessageSet { get; set; }

        public IncidentImportance IncidentImportanceUnset { get; set; }

        public string IncidentMessageUnset { get; set; }

        /// <summary>
        /// All three text properties start as empty strings, so a newly built object has no null
        /// title or messages.
        /// </summary>
        public NodeSignalingObject()
        {
            this.SignalTitle = "";
            this.IncidentMessageSet = "";
            this.IncidentMessageUnset = "";
        }
    }
}
