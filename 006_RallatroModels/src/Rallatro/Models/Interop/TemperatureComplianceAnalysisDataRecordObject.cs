/*
 * Temperature compliance record for one date: nullable outdoor, in and out readings, with their
 * calc and deviation fields.
 */
using System;

namespace Rallatro.Interop
{
    public class TemperatureComplianceAnalysisDataRecordObject
    {
        public DateTime Date;
        public float? T_outdoor;
        public float? T_in;
        public float? T_out;
        public float? T_in_calc;
        public float? T_out_calc;
        public float? T_in_deviation;
        public float? T_out_deviation;
    }
}
