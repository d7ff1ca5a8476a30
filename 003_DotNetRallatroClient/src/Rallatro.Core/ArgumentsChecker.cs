/*
 * Checks that a DateTime falls within fixed ranges for SQL Server datetime and smalldatetime
 * values. Both bounds are inclusive, and each check returns false rather than throwing.
 */
using System;

namespace Rallatro
{
	public static class ArgumentsChecker
	{
		public static readonly DateTime SqlDateTimeMinValue = new(1753, 1, 1, 12, 0, 0);
		public static readonly DateTime SqlDateTimeMaxValue = new(9999, 12, 31, 23, 59, 59);
		public static readonly DateTime SqlSmallDateTimeMinValue = new(1900, 1, 1);
		public static readonly DateTime SqlSmallDateTimeMaxValue = new(2079, 6, 6);

		public static bool CheckSqlDateTime(DateTime dateTime)
		{
			if (dateTime < SqlDateTimeMinValue || dateTime > SqlDateTimeMaxValue)
			{
				return false;
			}
			return true;
		}
        public static bool CheckSqlSmallDateTime(DateTime dateTime)
        {
            if (dateTime < SqlSmallDateTimeMinValue || dateTime > SqlSmallDateTimeMaxValue)
            {
                return false;
            }
            return true;
        }
    }
}
