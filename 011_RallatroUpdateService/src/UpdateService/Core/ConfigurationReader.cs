/*
 * Reads the server configuration file as UTF-8 text and parses it into a ServerConfiguration with
 * XmlParser. For a SQL Server database section, it then makes the connection string agree with the
 * separate server and database name fields. A missing file, a failed read and a failed parse each
 * raise a different exception, so callers can tell them apart.
 */
using System;
using Rallatro.Utils;

namespace Rallatro.UpdateService.Core
{
    using System;
    using System.IO;
    using System.Xml.Schema;

    using Rallatro.UpdateService.Xsd.Config;

    /// <summary>
    /// Представляет устройство для чтения файла конфигурации сервера.
    /// </summary>
    internal static class ConfigurationReader
    {
        /// <summary>
        /// Считать конфигурацию сервера из файла.
        /// </summary>
        /// <param name="fileName"> Путь к файлу конфигурации. </param>
        /// <returns> Конфигурация сервера. </returns>
        public static ServerConfiguration Read(string fileName)
        {
            // The existence check comes first, so a missing file raises a not-found exception
            // instead of being wrapped in UpdateException by the read below.
            if (File.Exists(fileName) != true)
            {
                throw new FileNotFoundException("Файл конфигурации сервера не найден.");
            }

            string content;
            try
            {
                content = File.ReadAllText(fileName, System.Text.Encoding.UTF8);
            }
            catch (Exception e)
            {
                throw new UpdateException("Не удалось считать файл конфигурации сервера. " + e.Message);
            }

            try
            {
                // Only InvalidOperationException is turned into InvalidManifestException, with all
                // nested messages joined by spaces. Any other exception, such as one from a
                // malformed connection string, propagates unchanged.
                var config = XmlParser.Parse<ServerConfiguration>(content);

                if (config.DataBase != null && config.DataBase.IsSqlServer() == true)
                {
                    FillDatabaseInfo(config.DataBase);
                }

                return config;
            }
            catch (InvalidOperationException e)
            {
                throw new InvalidManifestException("Файл конфигурации сервера содержит ошибку. " + e.JoinMessages(" "));
            }
        }

        /// <summary>
        /// Fills in whichever side is missing. A non-empty ConnectionString wins and overwrites
        /// SqlServer and DataBaseName; for example, "Data Source=srv1;Initial Catalog=Db" gives
        /// "srv1" and "Db". A null or empty ConnectionString is instead built from those two fields
        /// with integrated Windows security.
        /// </summary>
        private static void FillDatabaseInfo(ServerConfigurationDataBase dataBase)
        {
            if (string.IsNullOrEmpty(dataBase.ConnectionString) != true)
            {
                var builder = new System.Data.SqlClient.SqlConnectionStringBuilder(dataBase.ConnectionString);

                dataBase.SqlServer = builder.DataSource;
                dataBase.DataBaseName = builder.InitialCatalog;
            }
            else
            {
                var builder = new System.Data.SqlClient.SqlConnectionStringBuilder();

                builder.DataSource = dataBase.SqlServer;
                builder.InitialCatalog = dataBase.DataBaseName;
                builder.IntegratedSecurity = true;

                dataBase.ConnectionString = builder.ToString();
            }
        }
    }
}
