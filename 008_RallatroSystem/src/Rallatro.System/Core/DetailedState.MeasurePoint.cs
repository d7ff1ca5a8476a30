using Rallatro.Core.ServicingStatus;
using Rallatro.Interop;

namespace Rallatro.Core
{
	/// <summary>
	/// Представляет детальное состояние точки учета.
	/// </summary>
	public class MeasurePointDetailedState : DetailedState
    {
        /// <summary>
        /// Получает последние данные по точке учета.
        /// </summary>
        public LastMeasurePointDataInfo LastDataInfo
        {
            get;
            private set;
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
        /// servicingStatus is null when the point has no servicing status id.
        /// </summary>
        internal MeasurePointDetailedState(MeasurePointStateResponseParameters state, ServicingStatus.ServicingStatus servicingStatus, RallatroServer server)
            : base(state, server)
        {
            this.ServicingStatus = servicingStatus;
            // A point without a last data date gets no LastDataInfo, so this property stays null
            // and callers must check it before use.
            if (state.LastDataDate != null)
            {
                LastDataInfo = new LastMeasurePointDataInfo(state);
            }
        }
	}
}
