/*
 * Serializable request whose flags ask for the sensors of a measure point, for sensor types, or
 * for both; the sensor type id is optional.
 */
using System;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class SensorGetRequestParameters
    {
        public bool GetSensors;
        public Int32 MeasurePointId;
        public bool GetSensorTypes;
        public Int32? SensorTypeId = null;
    }
}
