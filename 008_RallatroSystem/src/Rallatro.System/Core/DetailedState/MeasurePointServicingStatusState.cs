using Rallatro.Core.ServicingStatus;
using Rallatro.Data;
using Rallatro.Interop;

namespace Rallatro.Core
{
    /// <summary>
    /// Информация о количестве точек учета, у которых имеется информация о состоянии обслуживания.
    /// </summary>
    public class MeasurePointServicingStatusState
   {  
        /// <summary>
        /// The full Interop name is needed because this class has the same name as the type it
        /// wraps.
        /// </summary>
        private Interop.MeasurePointServicingStatusState _servicingStatusState;

        /// <summary>
        /// Количество точек учета.
        /// </summary>
        public int MeasurePointCount
        {
            get { return _servicingStatusState.MeasurePointCount; }
        }

        /// <summary>
        /// Подстрока названия точки учета.
        /// </summary>
        public string MeasurePointTitle
        {
            get { return _servicingStatusState.MeasurePointTitle; }
        }

        /// <summary>
        /// Получает информацию о состоянии обслуживания точки учета.
        /// </summary>
        public ServicingStatus.ServicingStatus ServicingStatus
        {
            get;
            private set;
        }

        /// <summary>
        /// The caller resolves servicingStatus. NodeDetailedState passes the first list entry whose
        /// Id matches the entry's ServicingStatusId.
        /// </summary>
        internal MeasurePointServicingStatusState(Interop.MeasurePointServicingStatusState servicingStatusState, ServicingStatus.ServicingStatus servicingStatus, RallatroServer server)
        {
            this._servicingStatusState = servicingStatusState;
            this.ServicingStatus = servicingStatus;
        }
    }
}
