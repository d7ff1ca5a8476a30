/*
 * Returns the data parameters that contract analysis uses for a single system type. Heat, HotWater
 * and Control share the longest list. ColdWater and Sewage get M_delta and V_delta, Steam adds
 * Q_delta to those two, Gas gets only V_delta and Electricity gets only Ap. Every list ends with
 * T_outdoor.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Rallatro.Core;
using Rallatro.Data;

namespace Rallatro.Analysis
{
    public static class SystemTypeContractAnalysisDescriptor
    {
        public static IEnumerable<DataParameter> GetDataParameters(SystemType systemType)
        {
            switch (systemType)
            {
                case SystemType.Heat:
                case SystemType.HotWater:
                case SystemType.Control:
                    // Each call builds a new array, so a caller that changes the result does not
                    // affect other callers.
                    return new DataParameter[]
                    {
                        DataParameter.Q_delta,
                        DataParameter.M_delta,
                        DataParameter.V_delta,
                        DataParameter.M_in,
                        DataParameter.V_in,
                        DataParameter.T_outdoor
                    };

                case SystemType.ColdWater:
                case SystemType.Sewage:
                    return new DataParameter[]
                    {
                        DataParameter.M_delta,
                        DataParameter.V_delta,
                        DataParameter.T_outdoor
                    };

                case SystemType.Steam:
                    return new DataParameter[]
                    {
                        DataParameter.Q_delta,
                        DataParameter.M_delta,
                        DataParameter.V_delta,
                        DataParameter.T_outdoor
                    };

                case SystemType.Gas:
                    return new DataParameter[]
                    {
                        DataParameter.V_delta,
                        DataParameter.T_outdoor
                    };

                case SystemType.Electricity:
                    return new DataParameter[]
                    {
                        DataParameter.Ap,
                        DataParameter.T_outdoor
                    };

                default:
                    // None or a combined value such as Heat|Gas reaches this branch and throws
                    // InvalidEnumArgumentException, which carries the integer value.
                    throw new InvalidEnumArgumentException(nameof(systemType), (int)systemType, typeof(SystemType));
            }
        }
    }
}
