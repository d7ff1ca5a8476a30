using System;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Microsoft.Win32;
using Rallatro.Config;

namespace Rallatro.Tools.DatabaseRestore
{
    /// <summary>
    /// Класс-помощник для обнаружения сервера ЛЭРС Учет.
    /// </summary>
    internal static class RallatroServerDetector
    {
        /// <summary>
        /// Never returns null. A missing, unreadable or invalid config file yields default
        /// settings, and ConnectionString is then filled in.
        /// </summary>
        public static Config.DatabaseSettings GetLocalServerConfig()
        {
            var configFile = FindServerConfigFile();

            Config.DatabaseSettings settings = null;

            if (!string.IsNullOrEmpty(configFile))
            {
                try
                {
                    // Any read or parse error is swallowed and defaults are used. Read also
                    // returns null when the file has no dataBase element.
                    settings = Read(configFile);
                }
                catch
                { }
            }

            if (settings == null)
                settings = new Config.DatabaseSettings();

            CreateConnectionString(settings);

            return settings;
        }

        /// <summary>
        /// Находим файл конфигурации сервера Rallatro.Server.xml
        /// </summary>
        /// <returns>Возвращает null, если не известен путь в файлу и строку с полным путем к файлу.</returns>
        private static string FindServerConfigFile()
        {
            // Registry.GetValue returns null for a missing key and the empty default for a missing
            // value; the check below catches both.
            var dir = (string)Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\RALLATRO\RALLATRO_UCHET", "RootDirectory", string.Empty);
            if (string.IsNullOrEmpty(dir))
                return null;

            var file = Path.Combine(dir, @"Server\Rallatro.Server.xml");
            if (!File.Exists(file))
                return null;

            return file;
        }

        /// <summary>
        /// Прочитать настройки доступа к серверу базы данных нз конфигурационного файла.
        /// </summary>
        /// <param name="configFileName">Имя конфигурационного файла.</param>
        public static Config.DatabaseSettings Read(string configFileName)
        {
            return LoadXml<ServerConfiguration>(configFileName)?.Database;
        }

        /// <summary>
        /// Если в BDSetup.@ECE-частности конфига не заполнено ConnectionString (основной случай), то сгенерим её согласно SQLServer и DataBaseName. 
        /// </summary>
        public static void CreateConnectionString(Config.DatabaseSettings dbParameters)
        {
            // A connection string given in the config file takes precedence over SqlServer and
            // DatabaseName.
            if (!string.IsNullOrEmpty(dbParameters.ConnectionString))
                return;

            DbConnectionStringBuilder dbSettings;

            if (dbParameters.Provider == DatabaseProvider.SqlServer)
            {
                // Always integrated security, with no user or password. ConnectTimeout takes
                // CommandTimeout, so the default 60 gives a 60-second connect timeout. us_english
                // fixes the session language whatever the login's default is.
                dbSettings = new SqlConnectionStringBuilder()
                {
                    DataSource = dbParameters.SqlServer,
                    InitialCatalog = dbParameters.DatabaseName,
                    ConnectTimeout = dbParameters.CommandTimeout,
                    IntegratedSecurity = true,
                    ApplicationName = "ЛЭРС УЧЕТ - Восстановление БД",                    
                    CurrentLanguage = "us_english"
                };
            }
            else
            {
                throw new NotSupportedException(dbParameters.Provider.ToString());
            }

            dbParameters.ConnectionString = dbSettings.ToString();
        }

        /// <summary>
        /// Загружает конфигурационный файл.
        /// </summary>
        /// <typeparam name="TypeT">Тип возвращаемого документа.</typeparam>
        /// <param name="xmlFile">Имя файла конфигурации.</param>
        /// <returns>Документ конфигурации приложения.</returns>
        private static TypeT LoadXml<TypeT>(string xmlFile)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(TypeT));
            var xmlText = File.ReadAllText(xmlFile, Encoding.UTF8);
            // DTD processing is ignored and there is no resolver, so the file cannot pull in
            // external entities or other files.
            var reader = new XmlTextReader(xmlText, XmlNodeType.Document, null)
            {
                DtdProcessing = DtdProcessing.Ignore,
                XmlResolver = null
            };
            return (TypeT)serializer.Deserialize(reader);
        }
    }
}
