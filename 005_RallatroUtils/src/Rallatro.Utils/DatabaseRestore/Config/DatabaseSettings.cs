using System.Xml.Serialization;

namespace Rallatro.Config
{
    /// <summary>
    /// Параметры доступа к базе данных
    /// </summary>
    public class DatabaseSettings
    {
        #region ПАРАМЕТРЫ СЕРВЕРА БАЗЫ ДАННЫХ

        /// <summary>
        /// Провайдер параметров доступа к базе данных
        /// </summary>
        [XmlElement("provider")]
        public DatabaseProvider Provider { get; set; }

        /// <summary>
        /// Укажите сетевое имя или IP-адрес сервера базы данных
        /// </summary>
        [XmlElement("sqlServer")]
        public string SqlServer { get; set; } = @"(local)\LERS";

        /// <summary>
        /// Укажите имя базы данных (оставьте значение по умолчанию, если нет необходимости менять)
        /// </summary>
        [XmlElement("dataBaseName")]
        public string DatabaseName { get; set; } = "RALLATRO";
        
        /// <summary>
        /// Строка-соединения с базой данных.
        /// </summary>
        [XmlElement("connectionString")] 
        public string ConnectionString { get; set; }

        /// <summary>
        /// Время ожидания блокировки таблиц базы данных в секундах.
        /// </summary>
        [XmlElement("commandTimeout")]
        public int CommandTimeout { get; set; } = 60; // sec

        /// <summary>
        /// Игнорировать номер версии базы данных.
        /// </summary>
        /// <remarks>Не меняйте это значение, если не понимаете назначение.</remarks>
        public bool IgnoreVersion { get; set; }

        /// <summary>
        /// Установите значение false, если вы хотите использовать при подключении
        /// самоподписанный сертификат (например, когда используете сервер SQL Server Express). В противном случае оставьте значение true.
        /// </summary>
        public bool ValidateServerCertificate { get; set; }

        /// <summary>
        /// Версия сервера SQL Server. При необходимости вы можете увеличить это значение, чтобы
        /// задействовать дополнительные возможности. Желательно, чтобы это значение соответствовало установленной версии сервера SQL Server.
        /// Уменьшение этого значения приведёт к ограничению функциональных возможностей. <br/>
        /// Структура: 80 - SQL Server 2000, 90 - SQL Server 2005, 100 - SQL Server 2008, 110 - SQL Server 2012, 120 - SQL Server 2014 
        /// </summary>
        public int? SqlServerCompatibilityLevel { get; set; }

        #endregion
    }
}
