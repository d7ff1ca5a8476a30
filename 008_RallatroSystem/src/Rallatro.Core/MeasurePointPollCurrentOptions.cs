using JetBrains.Annotations;
using Rallatro.Common;

namespace Rallatro.Core
{
    /// <summary>
    /// Unless changed, the poll starts assuming the device is already connected.
    /// </summary>
    public class MeasurePointPollCurrentOptions
    {
        /// <summary>
        /// The mode of starting the poll.
        /// </summary>
        public PollManualStartMode StartMode = PollManualStartMode.DeviceAlreadyConnected;
    }
}
