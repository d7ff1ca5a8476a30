using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Rallatro.Tests.ValtaVo
{
    /// <summary>
    /// Заменитель сервера Rallatro (stubs/RallatroServer), запущенный на свободном порту этой машины.
    /// </summary>
    sealed class StandInServer : IDisposable
    {
        readonly Process process;

        public Uri Uri { get; }

        public StandInServer()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "Rallatro.sln")))
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            string dll = Path.Combine(root, "stubs", "RallatroServer", "bin", "Debug", "net10.0", "RallatroServer.dll");
            if (!File.Exists(dll))
                Run("dotnet", "build \"" + Path.Combine(root, "stubs", "RallatroServer") + "\" -nologo -v q");

            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            process = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" --port " + port)
            {
                UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true
            });
            process.OutputDataReceived += (s, e) => { };
            process.ErrorDataReceived += (s, e) => { };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            Uri = new Uri("http://127.0.0.1:" + port + "/");

            for (var deadline = DateTime.UtcNow.AddSeconds(60); ; Thread.Sleep(200))
            {
                try
                {
                    using (var client = new TcpClient()) { client.Connect(IPAddress.Loopback, port); }
                    return;
                }
                catch (SocketException) when (DateTime.UtcNow < deadline && !process.HasExited)
                {
                }
            }
        }

        static void Run(string file, string arguments)
        {
            using (var build = Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false }))
                build.WaitForExit();
        }

        public void Dispose()
        {
            if (!process.HasExited)
                process.Kill();
            process.Dispose();
        }
    }
}
