/*
 * Keeps one process-wide Settings object in a static field and moves it to and from an XML file
 * whose root element is Settings, exposing its Common section to the rest of the plugin.
 * Initialize (empty defaults) or ReadSettingFromFile (deserialized file) has to run before Common
 * is read, because until then the field is null. WriteSettingsToFile serializes whatever object is
 * current, so defaults can be saved right after Initialize.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Rallatro.Plugins.ValtaVo
{
    [XmlType("Settings")]
    public class Settings
    {
        [XmlElement("Common")]
        public CommonSettingsSection Common { get; set; }
    }

    class SettingsLoader
    {
        /// <summary>
        /// Shared by every static member and replaced as a whole on each read, never merged.
        /// </summary>
        static Settings settings;

        internal static CommonSettingsSection Common
        {
            get 
            {
                return settings.Common;
            }
        }

        public static void Initialize()
        {
            settings = new Settings();
            settings.Common = new CommonSettingsSection();
        }

        static void ReadFromXml(string fileName)
        {
            using (var reader = XmlReader.Create(fileName))
            {
                var serializer = new XmlSerializer(typeof(Settings), new XmlRootAttribute("Settings"));
                settings = (Settings)serializer.Deserialize(reader);
            }
        }

        internal static void ReadSettingFromFile(string fileName)
        {
            if (String.IsNullOrEmpty(fileName))
                throw new ArgumentNullException("fileName");
            if (!File.Exists(fileName))
                throw new Exception("Не найден файл \"" + fileName + "\", необходимый для работы программы.\r\n\r\n");
            try
            {
                ReadFromXml(fileName);
            }
            catch (Exception ex)
            {
                // Only access and I/O failures get the readable message; XML format and other
                // errors propagate unchanged.
                if (ex is UnauthorizedAccessException || ex is IOException)
                {
                    throw new Exception("Ошибка при чтении параметров приложения.\r\n\r\n" + ex.Message);
                }
                else
                    throw;
            }

            // By this point the field has already been replaced, so a file without Common leaves
            // an object whose Common is null.
            if (settings.Common == null)
                throw new Exception("Ошибка при чтении параметров приложени.\r\n\r\nРаздел Common отсутствует.");
        }

        internal static void WriteSettingsToFile(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException("fileName");

            try
            {
                WriteToXml(fileName);
            }
            catch (Exception exception)
            {
                // Any failure, including a bad path or serialization error, is rewrapped with its
                // message appended, without keeping the inner exception.
                throw new Exception("Ошибка при сохранении настроек приложения.\r\n\r\n" + exception.Message);
            }
        }

        static void WriteToXml(string fileName)
        {
            var fileNameSettings = fileName;
            var settingsFileWriter = new XmlWriterSettings();
            settingsFileWriter.Indent = true;
            using (var writer = XmlWriter.Create(fileNameSettings, settingsFileWriter))
            {
                var serializer = new XmlSerializer(typeof(Settings), new XmlRootAttribute("Settings"));
                serializer.Serialize(writer, settings);
            }
        }
    }
}
