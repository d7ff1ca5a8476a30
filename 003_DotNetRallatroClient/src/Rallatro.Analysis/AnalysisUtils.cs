/*
 * Compares two doubles within a tolerance.
 */
namespace Rallatro.Analysis
{
	public static class AnalysisUtils
    {
		public static bool IsAlmostEqual(double value1, double value2, double epsilon)
		{
			// Both bounds are strict, so values exactly epsilon apart return false and a zero or
			// negative epsilon always returns false; for example, 1.05 against 1.0 with epsilon
			// 0.1 returns true.
			return value2 - epsilon < value1 && value1 < value2 + epsilon;
		}
	}
}
