/*
 * Seeds a node with a hot-water point and two days of consumption. It then runs the separate
 * SdkExample program against the same server and checks the program's console output for the node,
 * the point, the record count and a stored value.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Rallatro.Core;
using Rallatro.Data;
using Xunit;

namespace Rallatro.Tests.SdkJobs
{
    public class SdkExampleTests : IClassFixture<StandInFixture>
    {
        private readonly StandInFixture _standIn;

        public SdkExampleTests(StandInFixture standIn) { _standIn = standIn; }

        [Fact]
        public async Task Example_ListsNodesAndPoints_AndPrintsStoredConsumption()
        {
            var server = await _standIn.ConnectAsync();
            var node = server.Nodes.NewNode("Школа 12", "ул. Садовая, 3");
            await node.SaveAsync();
            var point = node.NewMeasurePoint("ГВС", SystemType.HotWater);
            await point.SaveAsync();
            var consumption = new MeasurePointConsumptionRecordCollection(DeviceDataType.Day)
            {
                new MeasurePointConsumptionRecordWater(new DateTime(2026, 2, 1)) { M_in = 4.25 },
                new MeasurePointConsumptionRecordWater(new DateTime(2026, 2, 2)) { M_in = 5.5 }
            };
            await point.Data.SetConsumptionAsync(consumption, new MeasurePointSetConsumptionOptions { PressureType = PressureType.Absolute, ElectricDataKind = ElectricDataKind.Real });
            // The connection is closed before the program starts; the program logs in on its own
            // with the credentials given on its command line.
            await server.DisconnectAsync();

            // The arguments are the address, login, password, point id and a date range that
            // covers both stored days.
            string output = RunExample(_standIn.Address + " admin admin " + point.Id + " 2026-02-01 2026-02-28");

            Assert.Contains("Объект учета " + node.Id + ": Школа 12 (ул. Садовая, 3)", output);
            Assert.Contains("точка учета " + point.Id + ": ГВС", output);
            Assert.Contains("записей 2", output);
            Assert.Contains("2026-02-02", output);
            Assert.Contains("5.5", output);
        }

        private static string RunExample(string arguments)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SdkExample.exe");
            // Mono.Runtime exists only under Mono, where an .exe is started through the mono
            // launcher rather than directly.
            var start = Type.GetType("Mono.Runtime") != null
                ? new ProcessStartInfo("mono", "\"" + exe + "\" " + arguments)
                : new ProcessStartInfo(exe, arguments);
            start.UseShellExecute = false;
            // Output is redirected so the test can read it and search it.
            start.RedirectStandardOutput = true;
            using (var process = Process.Start(start))
            {
                // Reading to the end before WaitForExit keeps the child from blocking on a full
                // output pipe.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                // If the exit code is not zero, the captured output becomes the assertion message.
                Assert.True(process.ExitCode == 0, output);
                return output;
            }
        }
    }
}
