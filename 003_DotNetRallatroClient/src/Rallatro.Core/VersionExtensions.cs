/*
 * Turns a Version into a single build number, using Major, Minor and Revision and ignoring Build.
 */
using System;
using Rallatro;

namespace Rallatro
{
	public static class VersionExtensions
	{
		public static long GetRallatroBuildNumber(this Version version)
		{
			if (version.Revision < 0)
			{
				throw new InvalidOperationException("Невозможно вычислить номер сборки, так как в версии отсутствует ревизия.");
			}

			// A revision above 20000 is taken as the build number itself.
			if (version.Revision > 20000)
			{
				return version.Revision;
			}
			if (version.Revision >= 100)
			{
				throw new NotSupportedException("Ревизия должна быть до 100.");
			}

			// For example, version 3.2.x.15 gives 3 × 10000 + 2 × 100 + 15 = 30215.
			return version.Major * 10000 + version.Minor * 100 + version.Revision;
		}
	}
}
