using Rallatro.Data;
using Models = Rallatro.Models;

namespace Rallatro.Poll
{
    /// <summary>
    /// Параметры включения точки учёта в задание опроса.
    /// </summary>
    public class PollTaskMeasurePointProperties
    {
        /// <summary>
        /// Идентификатор точки учёта.
        /// </summary>
        public int MeasurePointId { get; private set; }

        /// <summary>
        /// Флаги запрашиваемых данных.
        /// </summary>
        public DeviceDataType RequestedDataMask { get; private set; }


        /// <summary>
        /// Both values are fixed at construction and copied from one measure point entry of the
        /// task model.
        /// </summary>
        internal PollTaskMeasurePointProperties(int mpId, DeviceDataType deviceDataType)
        {
            MeasurePointId = mpId;
            RequestedDataMask = deviceDataType;
        }
    }
}
