using System.Xml.Serialization;

namespace Rallatro.Plugins.ValtaVo
{
    /// <summary>
    /// Общие настройки модуля (раздел Common файла настроек).
    /// </summary>
    public class CommonSettingsSection
    {
        /// <summary>
        /// Диск или папка, из которой последний раз импортировались архивы.
        /// </summary>
        [XmlElement("LastPath")]
        public string LastPath { get; set; }
    }
}
