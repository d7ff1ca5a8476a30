using Rallatro.Data;
using JetBrains.Annotations;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Rallatro.Core
{
    /// <summary>
    /// Represents data status of a measure point by archives.
    /// </summary>
    public sealed class MeasurePointDataStatus
    {
        /// <summary>
        /// Returns monthly values data status.
        /// </summary>
        public ReadOnlyCollection<MeasurePointDataStatusRecord> MonthDataStatus { get; private set; }

        /// <summary>
        /// Returns day values data status.
        /// </summary>
        public ReadOnlyCollection<MeasurePointDataStatusRecord> DayDataStatus { get; private set; }

        /// <summary>
        /// Returns hourly values data status.
        /// </summary>
        public ReadOnlyCollection<MeasurePointDataStatusRecord> HourDataStatus { get; private set; }

        /// <summary>
        /// A null array leaves the matching collection null, so Get can return null for that
        /// archive. ReadOnlyCollection wraps the given array rather than copying it, so later
        /// writes to the array show through.
        /// </summary>
        internal MeasurePointDataStatus(MeasurePointDataStatusRecord[] monthDataStatus,
            MeasurePointDataStatusRecord[] dayDataStatus, MeasurePointDataStatusRecord[] hourDataStatus)
        {
            if (monthDataStatus != null)
                MonthDataStatus = new ReadOnlyCollection<MeasurePointDataStatusRecord>(monthDataStatus);
            
            if (dayDataStatus != null)
                DayDataStatus = new ReadOnlyCollection<MeasurePointDataStatusRecord>(dayDataStatus);

            if (hourDataStatus != null)
                HourDataStatus = new ReadOnlyCollection<MeasurePointDataStatusRecord>(hourDataStatus);
        }

        /// <summary>
        /// Returns data status objects collection according to requested archive.
        /// </summary>
        public ReadOnlyCollection<MeasurePointDataStatusRecord> Get(DeviceDataType dataType)
        {
            switch (dataType)
            {
                case DeviceDataType.Month: 
                    return MonthDataStatus;
                case DeviceDataType.Day: 
                    return DayDataStatus;
                case DeviceDataType.Hour: 
                    return HourDataStatus;
                default: 
                    // Any DeviceDataType other than Month, Day or Hour has no archive here and
                    // throws.
                    throw new InvalidEnumArgumentException();
            }
        }
    }
}
