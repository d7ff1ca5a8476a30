using System;
using Rallatro.Serialization;
using Rallatro.Data;

namespace Rallatro.Interop
{
    /// <summary>
    /// Represents information include s a configuration, 
    /// needed for sensor add or edit.
    /// </summary>
    [RallatroSerializable]
    public class SensorEditRequestParameters
    {
        /// <summary>
        /// The limits come in min and max pairs for T, P and V. CalibrationPeriod is a byte, so it
        /// ranges from 0 to 255.
        /// </summary>
        public int Id;
        public string Title;
        public MeasuredParameter MeasuredParameterId;
        public byte CalibrationPeriod;
        public float RelativeError;
        public string PrecisionClass;
        public Int16 InnerDiameter;
        public float Tmin;
        public float Tmax;
        public float Pmin;
        public float Pmax;
        public float Vmin;
        public float Vmax;
        public float PulseWeight;
    }
}
