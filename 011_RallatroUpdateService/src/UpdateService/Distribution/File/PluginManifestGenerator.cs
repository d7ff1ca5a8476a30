using System.Collections.Generic;
using Rallatro.UpdateService.Xsd.Plugins;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Linq;

namespace Rallatro.UpdateService.Distribution
{
    /// <summary>
    /// Представляет генератор манифеста плагинов.
    /// </summary>
    public static class PluginManifestGenerator
    {
        /// <summary>
        /// Сгенерировать манифест для заданной папки плагинов.
        /// </summary>
        /// <param name="pluginsDir"> Путь к папке плагинов. </param>
        /// <param name="outputStream"> Выходной поток. </param>
        public static void Generate(string pluginsDir, Stream outputStream)
        {
            // Serializes directly into the caller's stream. The stream is neither closed nor
            // rewound.
            var manifest = GenerateManifest(pluginsDir);
            var plugin = new System.Xml.Serialization.XmlSerializer(typeof(PluginsManifest));
            plugin.Serialize(outputStream, manifest);
        }

        /// <summary>
        /// Сгератировать манифест для заданной папки плагинов.
        /// </summary>
        /// <param name="pluginsDir"> Путь к папке плагинов. </param>
        /// <returns> Манифест. </returns>
        public static PluginsManifest GenerateManifest(string pluginsDir)
        {
            // The manifest is architecture-neutral and lists Rallatro.Client.exe as its only
            // process.
            var manifest = new PluginsManifest
            {
                ProcessorArchitecture = Core.ProcessorArchitectureType.Neutral.ToString(),
                Applications = new Xsd.Product.Applications
                {
                    Processes = new[] { "Rallatro.Client.exe" }
                },
                Plugins = new PluginList { List = CreatePluginList(pluginsDir) }
            };
            return manifest;
        }

        /// <summary>
        /// Создать список плагинов.
        /// </summary>
        /// <param name="pluginsDir"> Путь к папке плагинов. </param>
        /// <returns> Список плагинов. </returns>
        private static Plugin[] CreatePluginList(string pluginsDir)
        {
            var list = new List<Plugin>();
            var publishDirInfo = new DirectoryInfo(pluginsDir);
            // A missing folder yields an empty plugin list rather than an error.
            if (publishDirInfo.Exists == true)
            {
                // Only files directly in the folder are listed. Subfolders are not searched.
                foreach (var pluginFile in publishDirInfo.GetFiles("*.dll"))
                {
                    var versionInfo = FileVersionInfo.GetVersionInfo(pluginFile.FullName);
                    // FileName is the path under Common\Plugins and Location is the path under
                    // Plugins; both use the bare file name. DisplayName and Version are null for a
                    // DLL without a version resource.
                    var plugin = new Plugin
                    {
                        FileName = @"Common\Plugins\" + pluginFile.Name,
                        DisplayName = versionInfo.FileDescription,
                        Version = versionInfo.FileVersion,
                        LastWriteTime = pluginFile.LastWriteTime,
                        Distribution = new Xsd.Distribution
                        {
                            Location = @"Plugins\" + pluginFile.Name,
                            Type = Core.UpdateDistributionType.OriginalFile.ToString(),
                            Size = pluginFile.Length,
                            Checksum = Rallatro.Utils.FormatUtils.ByteArrayToHex(Utils.ChecksumCalculator.CalculateFileSHA1(pluginFile.FullName), true)
                        }
                    };
                    list.Add(plugin);
                }
            }

            return list.ToArray();
        }
    }
}
