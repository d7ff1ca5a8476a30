/*
 * Describes one signal binding shown on diagrams: a node's equipment and dry contact, its current
 * state, and the importance and message to use when the incident is set and when it is unset.
 */
using Rallatro.Core;
using Rallatro.Diag;

namespace Rallatro.Models
{
    /// <summary>
    /// Обертка для работы с сигнализацией из диаграмм
    /// </summary>
    public class NodeSignaling : IUniqueObject
    {
        public int Id { get; set; }
        public int NodeId { get; set; }
        public int EquipmentId { get; set; }
        /// <summary>
        /// Stored as a byte, so contact numbers range from 0 to 255.
        /// </summary>
        public byte DryContactNumber { get; set; }
        public IncidentImportance IncidentImportanceSet { get; set; }
        public IncidentImportance IncidentImportanceUnset { get; set; }
        public NodeSignalingState CurrentState { get; set; }
        public string SignalTitle { get; set; } = string.Empty;
        public string IncidentMessageSet { get; set; } = string.Empty;
        public string IncidentMessageUnset { get; set; } = string.Empty;
    }
}
