/*
 * Plugin entry point that adds a menu entry under the top-level item with ID 0, then loads
 * settings from an XML file under local application data, falling back to defaults; the entry
 * opens MainForm for the host's server.
 */
using System;
using System.IO;
using System.Reflection;

using Rallatro.Plugins;
using Rallatro.UI;

namespace Rallatro.Plugins.ValtaVo
{
    public class ValtaVo: IPlugin
    {
        private IPluginHost pluginHost;
        /// <summary>
        /// Set by Initialize and null until then.
        /// </summary>
        public static string SettingsPath;

        public void Initialize(IPluginHost pluginHost)
        {
            this.pluginHost = pluginHost;
            // Every item with ID 0 gets the entry, so several such items would each get one.
            foreach (ISubMenuItem item in pluginHost.MainWindow.MainMenu.Items)
            {
                if (item.ID == 0)
                {
                    item.AddItem("Импорт данных с пульта Луч-МК", Properties.Resources.beam, true, menu_ItemClick);
                }
            }
            // читаем файл настроек (и создаем на основе default)
            SettingsPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "RALLATRO", Assembly.GetExecutingAssembly().GetName().Name + ".xml");

            if (File.Exists(SettingsPath))
            {
                try
                {
                    // Any exception while reading is swallowed and defaults are used instead.
                    SettingsLoader.ReadSettingFromFile(SettingsPath);
                }
                catch
                {
                    SettingsLoader.Initialize();
                }
            }
            else
            {
                SettingsLoader.Initialize();
            }
        }

        private void menu_ItemClick(object sender, EventArgs e)
        {
            // Each click creates a new non-modal form owned by the main window.
            MainForm frm = new MainForm(pluginHost.Server);
            frm.Show(pluginHost.MainWindow.Win32Window);
        }
    }
}
