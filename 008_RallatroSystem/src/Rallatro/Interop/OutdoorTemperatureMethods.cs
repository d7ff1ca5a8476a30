/*
 * Shapes outdoor temperature data as dated float values: the set request carries an array of such
 * records, and the delete request carries an array of date intervals.
 */
using System;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class OutdoorTemperatureRecordObject
    {
        public DateTime Date;
        public float Value;
    };

    [RallatroSerializable]
    public class SetOutdoorTemperatureRequestParameters
    {
        public OutdoorTemperatureRecordObject[] TemperatureValues;
    };

    [RallatroSerializable]
    public class DeleteOutdoorTemperatureRequestParameters
    {
        public DateIntervalObject[] DeleteIntervals;
    };
}
