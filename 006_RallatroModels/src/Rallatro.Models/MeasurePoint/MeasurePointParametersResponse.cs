/*
 * Returns a measure point's device error records split into month, day and hour archives, each of
 * which may be null.
 */
using Rallatro.Data;
using Rallatro.Models;
using Rallatro.Models.Data;

namespace Rallatro.Interop;

public class MeasurePointDeviceErrorsResponseParameters
{
    public MeasurePointDeviceErrorRecord[]? MonthArchive { get; set; }

    public MeasurePointDeviceErrorRecord[]? DayArchive { get; set; }

    public MeasurePointDeviceErrorRecord[]? HourArchive { get; set; }
}
