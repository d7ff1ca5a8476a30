using System.ComponentModel.DataAnnotations;
using Rallatro.Models;

namespace Rallatro.Interop
{
    public class SetSummaryCurrentsMonitorRequestParameters
    {
        /// <summary>
        /// Required rejects null, but an empty id array still passes.
        /// </summary>
        [Required]
        public int[] MeasurePointIds { get; set; }
    }

    /// <summary>
    /// Bounds per measure point, plus one MaxTimeDiff shared by all of them.
    /// </summary>
    public class GetSummaryCurrentsMonitorResponseParameters
    {
        public SummaryCurrentsMonitorMeasurePointParameters[] MeasurePointParameters { get; set; }
        public int MaxTimeDiff { get; set; }
    }

    /// <summary>
    /// The min and max bounds are public fields, unlike MeasurePoint, which is a property.
    /// Serializers that ignore fields, such as System.Text.Json by default, drop every bound and
    /// keep only MeasurePoint.
    /// </summary>
    public class SummaryCurrentsMonitorMeasurePointParameters
    {
        /// <summary>
        /// Минимальное значение <see cref="State.Signal.M1"/>
        /// </summary>
        public float? M1_min;

        /// <summary>
        /// Максимальное значение <see cref="State.Signal.M1"/>
        /// </summary>
        public float? M1_max;

        /// <summary>
        /// Минимальное значение <see cref="State.Signal.M2"/>
        /// </summary>
        public float? M2_min;

        /// <summary>
        /// Максимальное значение <see cref="State.Signal.M2"/>
        /// </summary>
        public float? M2_max;

        /// <summary>
        /// Минимальное значение <see cref="State.Signal.t1"/>
        /// </summary>
        public float? t1_min;

        /// <summary>
        /// Максимальное значение <see cref="State.Signal.t1"/>
        /// </summary>
        public float? t1_max;

        /// <summary>
        /// Минимальное значение <see cref="State.Signal.t2"/>
        /// </summary>
        public float? t2_min;

        /// <summary>
        /// Максимальное значение <see cref="State.Signal.t2"/>
        /// </summary>
        public float? t2_max;

        /// <summary>
        /// Минимальное значение <see cref="State.Signal.P1"/>
        /// </summary>
        public float? P1_min;

        /// <summary>
        /// Максимальное значение <see cref="State.Signal.P1"/>
        /// </summary>
        public float? P1_max;

        /// <summary>
        /// Минимальное значение <see cref="State.Signal.P2"/>
        /// </summary>
        public float? P2_min;

        /// <summary>
        /// Максимальное значение <see cref="State.Signal.P2"/>
        /// </summary>
        public float? P2_max;

        /// <summary>
        /// Минимальное значение <see cref="State.Signal.dQ"/>
        /// </summary>
        public float? dQ_min;

        /// <summary>
        /// Максимальное значение <see cref="State.Signal.dQ"/>
        /// </summary>
        public float? dQ_max;

        public MeasurePoint MeasurePoint { get; set; }
    }

    public class StartSummaryCurrentsMonitorRequestParameters
    {
        public string UserConnectionId { get; set; }
    }
}
