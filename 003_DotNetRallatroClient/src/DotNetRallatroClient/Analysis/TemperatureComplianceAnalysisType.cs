/*
 * Selects which temperature a compliance analysis compares against; the values are byte-backed and
 * pinned explicitly, and 0 is labelled as the default.
 */
using System.ComponentModel;

namespace Rallatro.Analysis
{
    public enum TemperatureComplianceAnalysisType : byte
    {
        [Description("По Тнв (по умолчанию)")]
        T_outdoor = 0,
        [Description("По Т1")]
        T_in = 1,
        [Description("По Тнв из справочника")]
        T_outdoorFromLookup = 2
    }
}
