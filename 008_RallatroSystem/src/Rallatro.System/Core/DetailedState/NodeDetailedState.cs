using Rallatro.Core.ServicingStatus;
using Rallatro.Interop;
using System.Collections.ObjectModel;
using System.Linq;

namespace Rallatro.Core
{
    /// <summary>
    /// Представляет детальное состояние канала учета.
    /// </summary>
    public class NodeDetailedState : DetailedState
    {
        /// <summary>
        /// Точка учета для ввода счетчиков.
        /// </summary>
        public MeasurePoint AdmissionMeasurePoint;

        /// <summary>
        /// Получает количество просроченных метрологических сертификатов на средства измерений и поверки оборудования.
        /// </summary>
        public int OverdueEquipmentCalibrationCount
        {
            get;
            private set;
        }

        /// <summary>
        /// Получает количество метрологических сертификатов на средства измерений и поверки оборудования,
        /// срок действия которых истекает в течение определенного в настройках системы времени.
        /// </summary>
        public int DueEquipmentCalibrationCount
        {
            get;
            private set;
        }

        /// <summary>
        /// Получает количество точек учета, у которых имеется информация о состоянии обслуживания.
        /// </summary>
        public ReadOnlyCollection<MeasurePointServicingStatusState> MeasurePointServicingStatusState
        {
            get;
            private set;
        }

        internal NodeDetailedState(NodeStateResponseParameters state, ServicingStatus.ServicingStatus[] servicingStatuses, RallatroServer server)
            : base(state, server)
        {
            // AdmissionMeasurePoint stays null when the response carries none.
            if (state.AdmissionMeasurePoint != null)
            {
                // There must be a status in servicingStatuses whose Id equals the admission
                // point's ServicingStatusId. First throws InvalidOperationException if none
                // matches.
                AdmissionMeasurePoint = server.MeasurePoints.CreateMeasurePointFromInteropObject(state.AdmissionMeasurePoint, 
                                        servicingStatuses.First(x => x.Id == state.AdmissionMeasurePoint.ServicingStatusId));
            }

            OverdueEquipmentCalibrationCount = state.OverdueEquipmentCalibrationCount;
            DueEquipmentCalibrationCount = state.DueEquipmentCalibrationCount;
            // Each entry likewise needs a matching status, or the constructor throws. ToList runs
            // the query once, so the read-only collection holds fixed objects and does not re-run
            // Select.
            this.MeasurePointServicingStatusState = new ReadOnlyCollection<MeasurePointServicingStatusState>(
                                                        state.MeasurePointServicingStatusStates.Select(x => new MeasurePointServicingStatusState
                                                        (x, servicingStatuses.First(status => status.Id == x.ServicingStatusId), server)).ToList()); 
        }
    }
}
