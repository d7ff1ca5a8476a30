using Rallatro.Data;
using Rallatro.Models.Data;
using JetBrains.Annotations;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Rallatro.Core
{
    /// <summary>
    /// Represents device errors of a measure point by archives
    /// </summary>
    public sealed class MeasurePointDeviceErrors
    {
        /// <summary>
        /// Returns monthly values device errors
        /// </summary>
        public ReadOnlyCollection<MeasurePointDeviceErrorRecord> MonthArchive { get; private set; }

        /// <summary>
        /// Returns day values device errors
        /// </summary>
        public ReadOnlyCollection<MeasurePointDeviceErrorRecord> DayArchive { get; private set; }

        /// <summary>
        /// Returns hourly values device errors
        /// </summary>
        public ReadOnlyCollection<MeasurePointDeviceErrorRecord> HourArchive { get; private set; }

        internal MeasurePointDeviceErrors(MeasurePointDeviceErrorRecord[] monthArchive,
            MeasurePointDeviceErrorRecord[] dayArchive, MeasurePointDeviceErrorRecord[] hourArchive)
        {
            if (monthArchive != null)
                MonthArchive = new ReadOnlyCollection<MeasurePointDeviceErrorRecord>(monthArchive);
            
            if (dayArchive != null)
                DayArchive = new ReadOnlyCollection<MeasurePointDeviceErrorRecord>(dayArchive);

            if (hourArchive != null)
                HourArchive = new ReadOnlyCollection<MeasurePointDeviceErrorRecord>(hourArchive);
        }

        /// <summary>
        /// Returns device errors collection according to requested archive
        /// </summary>
        public ReadOnlyCollection<MeasurePointDeviceErrorRecord> Get(DeviceDataType dataType)
        {
            switch (dataType)
            {
                case DeviceDataType.Month: 
                    return MonthArchive;
                case DeviceDataType.Day: 
                    return DayArchive;
                case DeviceDataType.Hour: 
                    return HourArchive;
                default: 
                    throw new InvalidEnumArgumentException();
            }
        }
    }
}
