using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace Rallatro.Tests.DatabaseRestore
{
    /// <summary>
    /// Дисплей X для элементов управления WinForms под Mono: если DISPLAY не задан, запускает Xvfb на свободном номере.
    /// Элементы управления не ставят свой контекст синхронизации в потоки тестов: иначе поток пула, где создан
    /// элемент, получает контекст без цикла сообщений, и BackgroundWorker, запущенный потом в этом потоке, не завершается.
    /// </summary>
    internal static class TestDisplay
    {
        /// <summary>
        /// Ensure can be called from tests running in parallel. The lock lets only the first call
        /// start Xvfb; later calls find DISPLAY set.
        /// </summary>
        private static readonly object sync = new object();
        /// <summary>
        /// Holds the shell's Process, so its stdin stays open until the test process exits.
        /// </summary>
        private static Process xvfb;

        public static void Ensure()
        {
            lock (sync)
            {
                if (string.IsNullOrEmpty(System.Environment.GetEnvironmentVariable("DISPLAY")))
                    StartXvfb();
                // Set on every call, before the calling test creates any control.
                WindowsFormsSynchronizationContext.AutoInstall = false;
            }
        }

        private static void StartXvfb()
        {
            // Xvfb сам выбирает свободный номер дисплея и пишет его в stdout (-displayfd 1);
            // оболочка завершает Xvfb, когда закрывается её stdin, то есть вместе с этим процессом
            xvfb = Process.Start(new ProcessStartInfo("sh", "-c \"Xvfb -displayfd 1 -nolisten tcp -screen 0 1024x768x24 2>/dev/null & read _; kill $!\"")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            });
            // Blocks until Xvfb prints its display number, e.g. "99", after which DISPLAY becomes
            // ":99".
            var display = xvfb.StandardOutput.ReadLine();
            System.Environment.SetEnvironmentVariable("DISPLAY", ":" + display.Trim());
        }
    }
}
