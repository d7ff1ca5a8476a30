/*
 * Defines a hierarchy of poll requests. The base class holds the user connection, start mode,
 * retry policy, and an optional port or port group, and it is extended by measure-point polls,
 * current-value polls and remote console requests.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Rallatro.Common;
using Rallatro.Models.Annotations;

namespace Rallatro.Interop
{
    public class BasePollRequestParameters
    {
        public string UserConnectionId { get; set; }
        public PollManualStartMode StartMode { get; set; }
        public RetrySettings Retry { get; set; }

        /// <summary>
        /// ID пользовательского подключения из сессии опросов
        /// </summary>
        public int PollConnectionId { get; set; }

        [EntityId]
        public int? PollPortId { get; set; }

        [EntityId]
        public int? PollPortGroupId { get; set; }
    }

    public class PollMeasurePointRequestParameters : BasePollRequestParameters
    {
        /// <summary>
        /// The default is an empty array, which fails MinLength(1), so callers must supply at least
        /// one point.
        /// </summary>
        [Required, MinLength(1)]
        public int[] MeasurePoints { get; set; } = Array.Empty<int>();
    }

    public class PollCurrentRequestParameters : PollMeasurePointRequestParameters
    {
        /// <summary>
        /// Validation allows 1 to 120000, so the unset value of 0 fails.
        /// </summary>
        [Range(1, 120000)]
        public int PollInstantInterval { get; set; }
    }

    public class PollRemoteConsoleRequestParameters : BasePollRequestParameters
    {
        public bool UseDriver { get; set; }
        /// <summary>
        /// Unlike the other flags here, this one defaults to true.
        /// </summary>
        public bool UseCommLinkLayer { get; set; } = true;
    }
}
