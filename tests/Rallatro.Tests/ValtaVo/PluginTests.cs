/*
 * Initializes the plugin against a minimal host whose main menu exposes two fake submenus. The
 * test checks that the import item is added only to the submenu with ID 0, and that SettingsPath
 * ends with the plugin's settings file name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Rallatro.Plugins;
using Rallatro.UI;
using Xunit;

namespace Rallatro.Tests.ValtaVo
{
    public class PluginTests
    {
        /// <summary>
        /// Records only the text of each added item; the image, grouping and click handler are
        /// ignored.
        /// </summary>
        sealed class Menu : ISubMenuItem
        {
            public int ID { get; set; }
            public List<string> Added = new List<string>();
            public void AddItem(string text, Image image, bool beginGroup, EventHandler click) => Added.Add(text);
        }

        /// <summary>
        /// One object serves as plugin host, main window and main menu, returning itself for
        /// MainWindow and MainMenu; Server and Win32Window are null.
        /// </summary>
        sealed class Host : IPluginHost, IMainWindow, IMainMenu
        {
            public List<ISubMenuItem> Menus = new List<ISubMenuItem>();
            public RallatroServer Server => null;
            public IMainWindow MainWindow => this;
            public IMainMenu MainMenu => this;
            public IWin32Window Win32Window => null;
            public IEnumerable<ISubMenuItem> Items => Menus;
        }

        [Fact]
        public void InitializeAddsImportItemToFirstMenuOnly()
        {
            var first = new Menu { ID = 0 };
            var other = new Menu { ID = 1 };
            // The submenu with ID 1 is listed first, so placement has to follow the ID rather than
            // the position in the list.
            var host = new Host { Menus = { other, first } };

            IPlugin plugin = new Rallatro.Plugins.ValtaVo.ValtaVo();
            plugin.Initialize(host);

            Assert.Equal(new[] { "Импорт данных с пульта Луч-МК" }, first.Added);
            Assert.Empty(other.Added);
            Assert.EndsWith("Rallatro.Plugins.ValtaVo.xml", Rallatro.Plugins.ValtaVo.ValtaVo.SettingsPath);
        }
    }
}
