/*
 * Starts a desktop client that signs in to a Rallatro server, builds a window with one "Сервис"
 * menu, and lets plugin classes from one assembly add entries to that menu before the window is
 * shown. Main lays paired command-line keys over built-in defaults and connects synchronously. If
 * the connection fails, it shows a message box and exits with 1. Next it creates each concrete
 * IPlugin type from the assembly and calls Initialize with the window, which is plugin host, main
 * window and main menu at once. SubMenuItem wraps the top-level menu item so plugins can append
 * entries to its drop-down.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Rallatro.Networking;
using Rallatro.Plugins;
using Rallatro.UI;

namespace Rallatro.Examples.PluginHost
{
    /// <summary>
    /// Программа-клиент для подключаемых модулей: входит на сервер, показывает главное меню,
    /// загружает сборку модуля и вызывает его Initialize.
    /// Ключи: --server http://127.0.0.1:5871/ --login admin --password admin --plugin Rallatro.Plugins.ValtaVo.dll
    /// </summary>
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            var options = new Dictionary<string, string>
            {
                ["--server"] = "http://127.0.0.1:5871/", ["--login"] = "admin", ["--password"] = "admin",
                ["--plugin"] = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Rallatro.Plugins.ValtaVo.dll")
            };
            // Arguments are read as key/value pairs, and a trailing key with no value is dropped.
            // Unknown keys are stored but never read. For example, "--login ops --password x"
            // replaces those two defaults and keeps the default server and plugin path.
            for (int i = 0; i + 1 < args.Length; i += 2)
                options[args[i]] = args[i + 1];

            Application.EnableVisualStyles();
            var server = new RallatroServer("Rallatro.Examples.PluginHost");
            try
            {
                // The Uri constructor also sits inside the try, so a malformed address ends in the
                // same message box and exit code 1 as a refused connection.
                server.ConnectAsync(new Uri(options["--server"]), new BasicAuthenticationInfo(options["--login"], options["--password"])).GetAwaiter().GetResult();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Не удалось подключиться к серверу " + options["--server"] + ".\r\n\r\n" + ex.Message, "Rallatro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 1;
            }

            using (var window = new MainWindow(server))
            {
                // The !IsAbstract test also skips interfaces. Initialize runs before
                // Application.Run, so menu entries the plugins add are in place when the window
                // first appears.
                foreach (Type type in Assembly.LoadFrom(options["--plugin"]).GetTypes().Where(t => typeof(IPlugin).IsAssignableFrom(t) && !t.IsAbstract))
                    ((IPlugin)Activator.CreateInstance(type)).Initialize(window);
                Application.Run(window);
            }
            // The server is disposed only after the message loop has ended and the window has been
            // disposed.
            server.Dispose();
            return 0;
        }
    }

    /// <summary>
    /// Главное окно: меню «Сервис» (ID 0), в которое модули добавляют свои пункты.
    /// </summary>
    sealed class MainWindow : Form, IPluginHost, IMainWindow, IMainMenu
    {
        private readonly List<ISubMenuItem> items = new List<ISubMenuItem>();

        public MainWindow(RallatroServer server)
        {
            Server = server;
            Text = "Rallatro — " + server.ServerUri;
            ClientSize = new Size(640, 400);
            var menu = new MenuStrip();
            // The single menu is registered with ID 0, which is how plugins find it through Items.
            items.Add(new SubMenuItem(0, menu.Items.Add("Сервис") as ToolStripMenuItem));
            Controls.Add(menu);
            MainMenuStrip = menu;
        }

        public RallatroServer Server { get; }

        IMainWindow IPluginHost.MainWindow => this;

        public IMainMenu MainMenu => this;

        public IWin32Window Win32Window => this;

        public IEnumerable<ISubMenuItem> Items => items;
    }

    /// <summary>
    /// Пункт главного меню.
    /// </summary>
    sealed class SubMenuItem : ISubMenuItem
    {
        private readonly ToolStripMenuItem item;

        public SubMenuItem(int id, ToolStripMenuItem item)
        {
            ID = id;
            this.item = item;
        }

        public int ID { get; }

        public void AddItem(string text, Image image, bool beginGroup, EventHandler click)
        {
            // A separator is added only when the drop-down already has entries, so the first entry
            // of a menu never starts with one.
            if (beginGroup && item.DropDownItems.Count > 0)
                item.DropDownItems.Add(new ToolStripSeparator());
            item.DropDownItems.Add(text, image, click);
        }
    }
}
