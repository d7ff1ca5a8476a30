/*
 * Numeric range and tolerance helpers for diagnostics. IsOutOfRange treats any value within
 * epsilon of either bound as inside. CorrectRange swaps an out-of-range value for a default.
 */
using System;
using Rallatro.Analysis;

namespace Rallatro.Diag
{
	public static class DiagUtils
	{
		public static DateTime GetFirstDateOfMonth(DateTime date)
		{
			return new DateTime(date.Year, date.Month, 1);
		}

		public static bool IsAlmostEqual(double value1, double value2, double epsilon)
		{
			return AnalysisUtils.IsAlmostEqual(value1, value2, epsilon);
		}

		/// <summary>
		/// Same check as IsOutOfRange with the bounds first and the value last.
		/// </summary>
		public static bool IsValueOutOfRange(double min, double max, double value, double epsilon)
		{
			return IsOutOfRange(value, min, max, epsilon);
		}

		public static bool IsOutOfRange(double value, double min, double max, double epsilon)
		{
			// The tolerance widens the range at both ends, so with min 0, max 10 and epsilon 0.01,
			// the value 10.005 is in range.
			if (IsAlmostEqual(value, min, epsilon) || IsAlmostEqual(value, max, epsilon))
			{
				return false;
			}
			return value < min || value > max;
		}

		public static float CorrectRange(float value, float defaultValue, float min, float max)
		{
			if (min > max)
			{
				throw new InvalidOperationException("Min must be less than max.");
			}
			// The bounds are inclusive, and any value outside them, NaN included, gets
			// defaultValue, which is itself never checked.
			if (value >= min && value <= max)
			{
				return value;
			}
			return defaultValue;
		}
	}
}
