using System.Xml.Serialization;

namespace Rallatro.Config
{
    /// <summary>
    /// Конфигурационный файл серверной части системы ЛЭРС Учёт.
    /// </summary>
    [XmlRoot("configuration")]
    public class ServerConfiguration
    {
        /// <summary>
        /// Параметры доступа к базе данных
        /// </summary>
        [XmlElement("dataBase")]
        public DatabaseSettings Database { get; set; }
    }
}
