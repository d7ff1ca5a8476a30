/*
 * Polled readings: each PollDataObject has a data type, date, status, attributes and pressure type
 * plus parameter values. MeasurePointPollDataObject adds a measure point id, and each value
 * carries bad and reset flags.
 */
using System;
using Rallatro.Data;
using Rallatro.Models.Data;

namespace Rallatro.Interop;

public class PollDataObject
{
    public DeviceDataType DataType { get; set; }

    public DateTime Date { get; set; }

    public DataStatus Status { get; set; }

    public byte Attributes { get; set; }

    public PressureType PressureType { get; set; }

    public PollParameterValueObject[]? Values { get; set; }
}

public class MeasurePointPollDataObject : PollDataObject
{
    public int MeasurePointId { get; set; }
}

public class PollParameterValueObject
{
    public PollParameterValueObject()
    {
    }

    /// <summary>
    /// isBad and isReset default to false, so new PollParameterValueObject(p, 1.5) yields a good,
    /// non-reset value of 1.5.
    /// </summary>
    public PollParameterValueObject(DataParameter parameter, double value, bool isBad = false, bool isReset = false)
    {
        Parameter = parameter;
        Value = value;
        IsBad = isBad;
        IsReset = isReset;
    }

    public DataParameter Parameter { get; set; }

    public double Value { get; set; }

    public bool IsBad { get; set; }

    public bool IsReset { get; set; }
}
