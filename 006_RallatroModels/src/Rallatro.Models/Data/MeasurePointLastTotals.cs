/*
 * Subclass of TotalsRecord adding no members; MeasurePointLastData uses it for Totals.
 */
namespace Rallatro.Models.Data
{
    public class MeasurePointLastTotals : TotalsRecord
    {
    }
}
