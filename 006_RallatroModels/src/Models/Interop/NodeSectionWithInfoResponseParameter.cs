/*
 * Bundles a node section with its node view and optional measure point views. There is one slot
 * per resource role: heat, hot water, cold water, heat and hot water recharge, and main and backup
 * electricity. An admission date is also included.
 */
#nullable enable
using System;
using Rallatro.Core;
using Rallatro.Models;
using Rallatro.Models.Annotations;

namespace Rallatro.Interop {
    public class NodeSectionWithInfoResponseParameter : IUniqueObject {
        [EntityId]
        public int Id { get; set; }
        public NodeSection NodeSection { get; set; } = null!;
        public NodeView Node { get; set; } = null!;
        public MeasurePointView? HeatMeasurePoint { get; set; }
        public MeasurePointView? HotWaterMeasurePoint { get; set; }
        public MeasurePointView? ColdWaterMeasurePoint { get; set; }
        public MeasurePointView? HeatRechargeMeasurePoint { get; set; }
        public MeasurePointView? HotWaterRechargeMeasurePoint { get; set; }
        public MeasurePointView? ElectricityMeasurePoint { get; set; }
        public MeasurePointView? BackupElectricityMeasurePoint { get; set; }
        public DateTime? AdmissionDate { get; set; }

        /// <summary>
        /// Id is taken from the section, so this object's identity matches nodeSection.Id. Every
        /// measure point slot and AdmissionDate stay null until assigned. A null nodeSection throws
        /// NullReferenceException on the first line.
        /// </summary>
        public NodeSectionWithInfoResponseParameter(NodeView node, NodeSection nodeSection) {
            this.Id = nodeSection.Id;
            this.NodeSection = nodeSection;
            this.Node = node;
        }
    }
}
