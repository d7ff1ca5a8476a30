/*
 * Runs the stubs/RallatroServer project as a child dotnet process on a free loopback port, for
 * tests to connect to. The constructor finds the repository root, builds the project once if its
 * dll is missing, picks a port and starts the process. It then blocks until a TCP connect
 * succeeds, so Address can be used as soon as the constructor returns. Dispose kills the process
 * if it is still running.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Rallatro.Tests
{
    /// <summary>
    /// Процесс заменителя сервера Rallatro (stubs/RallatroServer) на свободном порту 127.0.0.1; собирает его, если сборки нет.
    /// </summary>
    internal sealed class StandInServer : IDisposable
    {
        /// <summary>
        /// Shared by every instance, so tests constructing servers in parallel never check for the
        /// dll or start a build at the same time.
        /// </summary>
        private static readonly object buildLock = new object();
        private readonly Process process;

        public Uri Address { get; }

        public StandInServer()
        {
            string project = Path.Combine(RepositoryRoot(), "stubs", "RallatroServer");
            string dll = Path.Combine(project, "bin", "Debug", "net10.0", "RallatroServer.dll");
            lock (buildLock)
            {
                // An existing dll is used as it is. A build runs only when the file is absent.
                if (!File.Exists(dll))
                    Run("dotnet", "build \"" + Path.Combine(project, "RallatroServer.csproj") + "\" -nologo -v q");
            }
            // Port 0 lets the OS choose a free port. The listener is stopped right after reading
            // it so that the child process can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            process = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" --port " + port)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            Address = new Uri("http://127.0.0.1:" + port + "/");
            // Tries to connect every 200 ms. A successful connect returns from the constructor.
            // The filter swallows SocketException only within 60 s and while the process is alive.
            // After that the exception escapes the constructor.
            for (var started = DateTime.UtcNow; ; Thread.Sleep(200))
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port))
                        return;
                }
                catch (SocketException) when (DateTime.UtcNow - started < TimeSpan.FromSeconds(60) && !process.HasExited)
                {
                }
            }
        }

        /// <summary>
        /// Kills the server only if it has not already exited, then releases the process handle.
        /// </summary>
        public void Dispose()
        {
            if (!process.HasExited)
                process.Kill();
            process.Dispose();
        }

        /// <summary>
        /// Runs a command to the end. A nonzero exit code becomes an exception naming the command
        /// and the code.
        /// </summary>
        private static void Run(string file, string arguments)
        {
            using (var p = Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false }))
            {
                p.WaitForExit();
                if (p.ExitCode != 0)
                    throw new InvalidOperationException(file + " " + arguments + ": код " + p.ExitCode);
            }
        }

        /// <summary>
        /// Walks up from the test's base directory until a folder holds Rallatro.sln. Reaching the
        /// file system root without one throws.
        /// </summary>
        private static string RepositoryRoot()
        {
            for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
                if (File.Exists(Path.Combine(dir.FullName, "Rallatro.sln")))
                    return dir.FullName;
            throw new DirectoryNotFoundException("Не найден корень репозитория (Rallatro.sln).");
        }
    }
}
