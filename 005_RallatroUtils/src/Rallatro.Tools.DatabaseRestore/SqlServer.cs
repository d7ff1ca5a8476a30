/*
 * Static helpers that build T-SQL for server, database, schema, user and login operations and run
 * it through Connection. Names placed in identifiers go through QuoteIdentifier, and names placed
 * in string literals go through EscapeLiteral. Each Exist method counts matching rows in a catalog
 * view; the other methods mostly issue one statement each.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Text;

namespace Rallatro.Tools.DatabaseRestore
{
	internal static class SqlServer
	{
		/// <summary>
		/// Doubles single quotes for use inside a T-SQL string literal, so it's becomes it''s. A
		/// null value stays null.
		/// </summary>
		internal static string EscapeLiteral(string value)
		{
			return value?.Replace("'", "''");
		}

		/// <summary>
		/// Wraps a name in brackets and doubles any ']' inside it, so a]b becomes [a]]b]. A null
		/// name gives [].
		/// </summary>
		internal static string QuoteIdentifier(string name)
		{
			return "[" + name?.Replace("]", "]]") + "]";
		}

		internal static Version GetSqlServerVersion()
		{
			string version = (string)Connection.ExecuteScalar("SELECT SERVERPROPERTY('ProductVersion')");
			// Version.Parse throws if the server's ProductVersion text is not a dotted version.
			return Version.Parse(version);
		}

		/// <summary>
		/// Reads only the first row of the result and writes one "Column: value" line per column,
		/// then trims the trailing newline.
		/// </summary>
		internal static string GetInfo()
		{
			string sql = @"SELECT @@VERSION AS ServerVersion,
SERVERPROPERTY('ProductVersion') AS ProductVersion,
SERVERPROPERTY('ProductLevel') AS ProductLevel,
SERVERPROPERTY('Edition') AS Edition,
SERVERPROPERTY('MachineName') AS MachineName,
SERVERPROPERTY('InstanceName') AS InstanceName,
SERVERPROPERTY('ServerName') AS ServerName,
SERVERPROPERTY('IsClustered') AS IsClustered,
SERVERPROPERTY('ProcessID') AS ProcessID,
HAS_DBACCESS('master') AS HasAccessForMaster,
IS_SRVROLEMEMBER('sysadmin') AS IsSysadmin,
HAS_DBACCESS('RALLATRO') AS HasAccessForRALLATRO";
			var info = new StringBuilder();
			DataTable data = Connection.Execute(sql);

			foreach (DataColumn column in data.Columns)
			{
				info.AppendLine(string.Format("{0}: {1}", column.ColumnName, data.Rows[0][column]));
			}

			return info.ToString().Trim('\r', '\n');
		}

		/// <summary>
		/// Returns the path before "&lt;NAME&gt;.mdf" in the database's first rows-data file, with
		/// the name in upper case. For the file C:\Data\RALLATRO.mdf and database rallatro,
		/// CHARINDEX returns 9 and SUBSTRING keeps the first 8 characters, C:\Data\.
		/// </summary>
		internal static string GetDataFileLocation(string databaseName)
		{
			return (string)Connection.ExecuteScalar(
				@"SELECT TOP 1
	SUBSTRING(physical_name, 1, CHARINDEX(N'" + EscapeLiteral(databaseName.ToUpper()) + @".mdf', f.physical_name) - 1)
FROM
	master.sys.master_files f
INNER JOIN
	master.sys.databases d ON d.database_id = f.database_id
WHERE
	d.name = '" + EscapeLiteral(databaseName.ToUpper()) + @"'
	AND
	f.file_id = 1 and f.type = 0");
		}

		internal static class Database
		{
            internal static bool Exist(string databaseName)
            {
                // count(*) comes back as an int, so the cast holds. Any positive count means the
                // database exists.
                if ((int)Connection.ExecuteScalar(
                    string.Format("SELECT count(*) FROM sys.databases WHERE [name] = '{0}'", EscapeLiteral(databaseName))) > 0)
                    return true;
                else
                    return false;
            }
            
            internal static void Create(string databaseName)
			{
				Connection.ExecuteNonQuery(string.Format("CREATE DATABASE {0}", QuoteIdentifier(databaseName)));
			}

            internal class Schema
            {
                internal static void Drop(string schema)
                {
                    Connection.ExecuteNonQuery(string.Format("DROP SCHEMA {0}", QuoteIdentifier(schema)));
                }
                internal static bool Exist(string schema)
                {
                    if ((int)Connection.ExecuteScalar(
                        string.Format("SELECT count(*) FROM sys.schemas WHERE [name] = '{0}'", EscapeLiteral(schema))) > 0)
                        return true;
                    return false;
                }
            }

            internal static class User
			{
                internal static bool Exist(string user)
                {
                    if ((int)Connection.ExecuteScalar(
                        string.Format("SELECT count(*) FROM sys.database_principals WHERE [name] = '{0}'", EscapeLiteral(user))) > 0)
                        return true;
                    else
                        return false;
                }

                internal static void Drop(string user)
                {
                    Connection.ExecuteNonQuery(string.Format("DROP USER {0}", QuoteIdentifier(user)));
                }

                internal static void Create(string user, string login)
                {
                    Connection.ExecuteNonQuery(string.Format("CREATE USER {0} FOR LOGIN {1}", QuoteIdentifier(user), QuoteIdentifier(login)));
                }

                internal static void SetRoleOwner(string user)
                {
                    // sp_addrolemember takes names as string arguments, which is why this uses
                    // EscapeLiteral rather than QuoteIdentifier.
                    Connection.ExecuteNonQuery(string.Format("EXEC sp_addrolemember 'db_owner', '{0}'", EscapeLiteral(user)));
                }
			}
		}

		internal static class Login
		{
			internal static bool Exist(string login)
			{
				if ((int)Connection.ExecuteScalar(
					string.Format("SELECT count(*) FROM sys.server_principals WHERE [name] = '{0}'", EscapeLiteral(login))) > 0)
					return true;
				else
					return false;
			}

			internal static void Drop(string login)
			{
				Connection.ExecuteNonQuery(string.Format("DROP LOGIN {0}", QuoteIdentifier(login)));
			}

			internal static void Create(string login, string password)
			{
				// A non-null password creates a SQL login with that password. A null password
				// creates a login from a Windows account.
				Connection.ExecuteNonQuery(
					password != null ? 
					"CREATE LOGIN" + QuoteIdentifier(login) + " WITH PASSWORD='" + EscapeLiteral(password) + "'" : 
					string.Format("CREATE LOGIN {0} FROM WINDOWS", QuoteIdentifier(login)));
			}

            internal static bool IsServerRole(string role)
            {
                object result = Connection.ExecuteScalar(string.Format("SELECT is_srvrolemember ('{0}')", EscapeLiteral(role)));
                // Only an int result of exactly 1 counts as membership. Null, DBNull or 0 all
                // return false.
                if (result != null && result != DBNull.Value && (int)result == 1)
                    return true;
                return false;
            }
		}
	}
}
