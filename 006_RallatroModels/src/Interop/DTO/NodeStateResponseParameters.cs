using Rallatro.Models;
using Rallatro.Core;
using System.Text.Json.Serialization;
using MeasurePoint = Rallatro.Models.MeasurePoint;

namespace Rallatro.Interop
{
    /// <summary>
    /// Ответ на запрос состояния объекта учета.
    /// </summary>
    public class NodeStateResponseParameters : StateResponseParameters
    {
        /// <summary>
        /// Точка учета, на основе которой был составлен АДС.
        /// </summary>
        public MeasurePoint AdmissionMeasurePoint { get; set; }

        /// <summary>
        /// Количество оборудования, у которого подходит к концу межповерочный интервал
        /// </summary>
        public int DueEquipmentCalibrationCount { get; set; }

        /// <summary>
        /// Количество оборудования с истекшим межповерочным интервалом
        /// </summary>
        public int OverdueEquipmentCalibrationCount { get; set; }

        /// <summary>
        /// Статусы обслуживания по точкам учета
        /// </summary>
        public MeasurePointServicingStatusState[] MeasurePointServicingStatusStates { get; set; }

        /// <summary>
        /// Состояние объекта учета.
        /// </summary>
        public NodeState State { get; set; }
    }
}
