/*
 * Byte-backed estimation choice, from None 0 through Average 3 in declaration order.
 */
namespace Rallatro.Common
{
    public enum ConsumptionEstimationAlgorithm : byte
    {
        None,
        AvgDay,
        AvgHour,
        Average
    }
}
