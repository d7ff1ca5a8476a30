/*
 * Decides which database engine a parsed server configuration names: a missing or empty provider
 * counts as SQL Server, and the provider text is compared without regard to case.
 */
using System;
using Rallatro.UpdateService.Xsd.Config;

namespace Rallatro.UpdateService
{
	public static class ConfigExtensions
	{
		public static bool IsSqlServer(this ServerConfigurationDataBase config)
		{
			if (string.IsNullOrEmpty(config.Provider))
			{
				return true;
			}
			return config.Provider.ToUpperInvariant() == "SQLSERVER";
		}

		public static bool IsPostgres(this ServerConfigurationDataBase config)
		{
			return config.Provider?.ToUpperInvariant() == "POSTGRES";
		}
	}
}
