/*
 * Poll task view for clients: the task, a schedule description and its node, plus the measure
 * points and devices it covers, each with its own data types.
 */
using System.Collections.Generic;
using Rallatro.Core;
using Data = Rallatro.Data;
using Rallatro.Models;

namespace Rallatro.Interop
{
    public class PollTaskView : IUniqueObject
    {
        public int Id { get; set; }

        public PollTask Task { get; set; }
        
        public string ScheduleDescription { get; set; }

        public TaskNodeView Node { get; set; }

        public TaskMeasurePointView[] MeasurePoints { get; set; }

        /// <summary>
        /// Devices come as a separate array, while each measure point carries its own DeviceId.
        /// </summary>
        public TaskDeviceView[] Devices { get; set; }
    }

    public class TaskNodeView
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Address { get; set; }
    }

    public class TaskMeasurePointView
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public int DeviceId { get; set; }
        public bool IsServiceStatusAutoPollDisabled { get; set; }
        public SystemType SystemType { get; set; }
        public ICollection<Data.DeviceDataType> DataTypes { get; set; }
    }

    public class TaskDeviceView
    {
        public int Id { get; set; }
        public string ModelTitle { get; set; }
        public string SerialNumber { get; set; }
        public ICollection<Data.DeviceDataType> DataTypes { get; set; }
    }
}
