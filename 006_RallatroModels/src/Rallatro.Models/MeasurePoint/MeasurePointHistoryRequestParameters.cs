/*
 * Holds a measure point id, a date and a data type as public fields.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Rallatro.Data;

namespace Rallatro.Interop;

public class MeasurePointLastConsumptionParameters
{
    public int MeasurePointId;

    public DateTime DateTime;

    public DeviceDataType DataType;
}
