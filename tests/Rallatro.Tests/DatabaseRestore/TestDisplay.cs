using System;
using System.Diagnostics;

namespace Rallatro.Tests.DatabaseRestore
{
    /// <summary>
    /// Дисплей X для элементов управления WinForms под Mono: если DISPLAY не задан, запускает Xvfb на свободном номере.
    /// </summary>
    internal static class TestDisplay
    {
        private static readonly object sync = new object();
        private static Process xvfb;

        public static void Ensure()
        {
            lock (sync)
            {
                if (!string.IsNullOrEmpty(global::System.Environment.GetEnvironmentVariable("DISPLAY")))
                    return;
                // Xvfb сам выбирает свободный номер дисплея и пишет его в stdout (-displayfd 1);
                // оболочка завершает Xvfb, когда закрывается её stdin, то есть вместе с этим процессом
                xvfb = Process.Start(new ProcessStartInfo("sh", "-c \"Xvfb -displayfd 1 -nolisten tcp -screen 0 1024x768x24 2>/dev/null & read _; kill $!\"")
                {
                    UseShellExecute = false,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true
                });
                var display = xvfb.StandardOutput.ReadLine();
                global::System.Environment.SetEnvironmentVariable("DISPLAY", ":" + display.Trim());
            }
        }
    }
}
