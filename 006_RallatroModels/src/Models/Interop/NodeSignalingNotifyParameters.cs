/*
 * Carries a node's identifier together with its current signaling state.
 */
using Rallatro.Core;

namespace Rallatro.Interop {
    public class NodeSignalingNotifyParameters : IUniqueObject {
        public int Id { get; set; }
        public NodeSignalingState CurrentState { get; set; }
    }
}
