/*
 * Reads settings from an XML file whose root element is Settings into one static instance, then
 * links each modem type to its module by title. ModemTypes and DeviceTypes read that instance, so
 * ReadFromXml must run before either is used.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Rallatro.Tools.ModemTune.Scheme;

namespace Rallatro.Tools.ModemTune
{
	class SettingsLoader
	{
		private static Settings settings;

		internal static List<ModemType> ModemTypes
		{
			get
			{
				return settings.ModemTypes;
			}
		}

		internal static List<DeviceType> DeviceTypes
		{
			get
			{
				return settings.DeviceTypes;
			}
		}

		internal static void ReadFromXml(string fileName)
		{
			XmlReader reader = XmlReader.Create(fileName);
			var ser = new XmlSerializer(typeof(Settings), new XmlRootAttribute { ElementName = "Settings" });

			settings = (Settings) ser.Deserialize(reader);
			AssignModules(settings);

			reader.Close();
		}

		private static void AssignModules(Settings settings)
		{
			foreach (ModemType modem in settings.ModemTypes)
			{
				if (!string.IsNullOrEmpty(modem.ModuleTitle))
				{
					// First throws InvalidOperationException when no module has this title; a
					// modem type with an empty title keeps its Module unset.
					modem.Module = settings.Modules.First(x => x.Title == modem.ModuleTitle);
				}
			}
		}
	}
}
