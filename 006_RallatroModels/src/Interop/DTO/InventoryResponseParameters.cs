/*
 * Response carrying a node's room counters as sensors, together with the room measure points.
 */
using Rallatro.Models;
using System.Text.Json.Serialization;
using System.ComponentModel.DataAnnotations;
using Rallatro.Activation;
using Rallatro.Models.Inventory.Files;
using Rallatro.Models.Annotations;
using Rallatro.Utils;
using Rallatro.Core;
using MeasurePoint = Rallatro.Models.MeasurePoint;
using Sensor = Rallatro.Models.Sensor;

namespace Rallatro.Interop
{
    public class GetNodeRoomCountersResponseParameters
    {
        public Sensor[] RoomCounters { get; set; }

        /// <summary>
        /// Kept in a separate array from RoomCounters.
        /// </summary>
        public MeasurePoint[] RoomMeasurePoints { get; set; }
    }
}
