using Rallatro.Http;
using Rallatro.Http.Api;
using Rallatro.Interop;
using Rallatro.Models;
using Rallatro.Networking;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace Rallatro.Tests.ServerCopy
{
    public class ServerCopyTests
    {
        [Fact]
        public async Task CopiesNodeEquipmentConnectionsAndMeasurePointsToAnotherServer()
        {
            using (var sourceServer = new StandInServer())
            using (var destServer = new StandInServer())
            {
                var source = await LoginAsync(sourceServer.Address);
                int nodeId = (await new NodesClient(source).CreateAsync(new EditNodeRequestParameters { Node = new Node { Title = "Котельная", Number = 12 } })).Id;
                var equipment = new EquipmentClient(source);
                int meter = (await equipment.CreateEquipmentAsync(nodeId, new Equipment { EquipmentModelId = 4, SerialNumber = "43001", NetworkAddress = "1" })).Id;
                int counter = (await equipment.CreateEquipmentAsync(nodeId, new Equipment { EquipmentModelId = 9, SerialNumber = "51002", NetworkAddress = "2" })).Id;
                await equipment.SetNodeConnectionsAsync(nodeId, null, new[] { new PollConnection { Title = "GSM", DialNumber = "+79990001122", EquipmentIdList = new[] { meter, counter } } });
                var measurePoints = new MeasurePointsClient(source);
                foreach (var (title, device) in new[] { ("Отопление", meter), ("ГВС", meter), ("ХВС", counter) })
                {
                    await measurePoints.CreateMeasurePointAsync(new EditMeasurePointRequestParameters
                    {
                        MeasurePoint = new MeasurePoint { Title = title, FullTitle = "Котельная - " + title, NodeId = nodeId, DeviceId = device },
                        SetDevice = true,
                        Device = new DeviceMeasurePointLink { DeviceId = device }
                    });
                }

                var input = string.Join("\n", sourceServer.Address, "admin", "admin", destServer.Address, "admin", "admin", "12", "Д") + "\n";
                var output = new StringWriter();
                Console.SetIn(new StringReader(input));
                Console.SetOut(output);
                int code;
                try
                {
                    code = await global::ServerCopy.Program.Main(new string[0]);
                }
                finally
                {
                    Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
                    Console.SetIn(new StreamReader(Console.OpenStandardInput()));
                }

                Assert.True(code == 0, output.ToString());
                var dest = await LoginAsync(destServer.Address);
                var node = await new NodesClient(dest).GetNodeByNumberAsync(12, withEquipment: true, withConnectionPolls: true);
                Assert.Equal("Котельная", node.Node.Title);
                var newMeter = node.Equipment.Single(x => x.SerialNumber == "43001");
                var newCounter = node.Equipment.Single(x => x.SerialNumber == "51002");
                Assert.Equal(2, node.Equipment.Length);
                Assert.Equal(new[] { ("ГВС", newMeter.Id), ("Отопление", newMeter.Id), ("ХВС", newCounter.Id) },
                    node.MeasurePoints.Select(x => (x.Title, x.DeviceId.Value)).OrderBy(x => x.Title).ToArray());
                var connection = Assert.Single(node.PollConnections);
                Assert.Equal("+79990001122", connection.DialNumber);
                Assert.Equal(new[] { newMeter.Id, newCounter.Id }, connection.EquipmentIdList);
                Assert.Contains("Создание резервной копии... готово", output.ToString());
            }
        }

        private static async Task<RestClient> LoginAsync(Uri address)
        {
            var client = new RestClient { BaseAddress = address };
            await client.Authenticate(new BasicAuthenticationInfo("admin", "admin"), "Tests", CancellationToken.None);
            return client;
        }
    }
}
