/*
 * Starts a Python fake modem and runs the ModemTune executable against it under Mono. The
 * constructor starts fakemodem.py with the given options and reads the pty name it prints. Dispose
 * kills the script. RunModemTune runs the program with LD_PRELOAD set to a shim library built once
 * per test process by gcc. That library is cached in a static path and deleted at process exit.
 * Both helpers locate the stub sources by walking up from the base directory.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Rallatro.Tests.ModemTune
{
    /// <summary>
    /// Запускает поддельный модем stubs/FakeModem (python3) и собирает его библиотеку ptyshim (gcc),
    /// без которой Mono не открывает pty; запускает ModemTune с LD_PRELOAD этой библиотеки.
    /// </summary>
    internal sealed class FakeModem : IDisposable
    {
        /// <summary>
        /// Guards the one-time build, so parallel tests do not compile the shim twice.
        /// </summary>
        private static readonly object buildLock = new object();
        /// <summary>
        /// Null until the first successful build; after that it is returned as is.
        /// </summary>
        private static string shimPath;
        /// <summary>
        /// The fake modem script; it lives until Dispose.
        /// </summary>
        private readonly Process process;

        public string PortName { get; }

        public FakeModem(params string[] options)
        {
            string dir = StubDirectory();
            // Options are joined with spaces and not quoted, so each must be a single word.
            process = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(dir, "fakemodem.py") + "\" " + string.Join(" ", options))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            // Blocks until the script prints its first line, which must announce the port.
            string line = process.StandardOutput.ReadLine();
            if (line == null || !line.StartsWith("PORT "))
                throw new InvalidOperationException("Поддельный модем не запустился: " + line);
            // "PORT /dev/pts/3" gives "/dev/pts/3".
            PortName = line.Substring(5);
        }

        /// <summary> Запускает ModemTune с аргументами, возвращает код завершения и вывод. </summary>
        public static int RunModemTune(string arguments, out string output)
        {
            // рядом с тестами, а не в теневой копии xunit: там нет файла параметров программы
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                Path.GetFileName(typeof(Rallatro.Tools.ModemTune.ModemAutoTuner).Assembly.Location));
            // The exe is run under mono from its own directory, so it finds files next to it.
            var info = new ProcessStartInfo("mono", "\"" + exe + "\" " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = Path.GetDirectoryName(exe)
            };
            info.EnvironmentVariables["LD_PRELOAD"] = Shim();
            using (var p = Process.Start(info))
            {
                // The whole output is read before waiting, so the child never blocks on a full
                // output pipe.
                output = p.StandardOutput.ReadToEnd();
                // 120000 ms is the 2 minutes named in the message.
                if (!p.WaitForExit(120000))
                {
                    p.Kill();
                    throw new TimeoutException("ModemTune не завершился за 2 минуты.");
                }
                return p.ExitCode;
            }
        }

        private static string Shim()
        {
            lock (buildLock)
            {
                if (shimPath != null)
                    return shimPath;

                // A unique name per process, so separate runs do not overwrite one library.
                string path = Path.Combine(Path.GetTempPath(), "rallatro-ptyshim-" + Guid.NewGuid().ToString("N") + ".so");
                // -shared -fPIC builds a loadable library; -ldl links the dynamic loader library.
                using (var gcc = Process.Start(new ProcessStartInfo("gcc",
                    "-shared -fPIC -O2 -o \"" + path + "\" \"" + Path.Combine(StubDirectory(), "ptyshim.c") + "\" -ldl") { UseShellExecute = false }))
                {
                    gcc.WaitForExit();
                    if (gcc.ExitCode != 0)
                        throw new InvalidOperationException("gcc не собрал ptyshim.c");
                }
                // The file is removed when the test process exits, not after each run.
                AppDomain.CurrentDomain.ProcessExit += (sender, e) => File.Delete(path);
                return shimPath = path;
            }
        }

        private static string StubDirectory()
        {
            // The walk starts at the base directory and stops at the first ancestor holding
            // stubs/FakeModem/fakemodem.py.
            for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
            {
                string candidate = Path.Combine(dir.FullName, "stubs", "FakeModem");
                if (File.Exists(Path.Combine(candidate, "fakemodem.py")))
                    return candidate;
            }
            throw new DirectoryNotFoundException("stubs/FakeModem не найден.");
        }

        public void Dispose()
        {
            // The script may have exited already; Kill is only called while it runs.
            if (!process.HasExited)
                process.Kill();
            process.Dispose();
        }
    }
}
