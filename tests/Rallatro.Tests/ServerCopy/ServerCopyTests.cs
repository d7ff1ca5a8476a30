/*
 * Tests the ServerCopy console program, whose Main runs in-process with scripted console input
 * against two separate StandInServer processes. Node 12 is seeded on the source over the REST
 * clients, the copy runs, and the destination is read back over REST. Device ids on the
 * destination differ from the source, so every link (measure point, cell, connection, auto-poll)
 * is checked against the destination's own ids. One test also seeds the destination first to cover
 * a node number that is already taken and devices that already exist.
 */
using Rallatro.Data;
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
    /// <summary>
    /// xUnit runs tests of one collection one after another. RunServerCopyAsync swaps the
    /// process-wide Console.In and Console.Out, which must not overlap with other "Console" tests.
    /// </summary>
    [Collection("Console")]
    public class ServerCopyTests
    {
        [Fact]
        public async Task CopiesNodeEquipmentConnectionsAndMeasurePointsToAnotherServer()
        {
            // Each server is a separate process on its own port, and it is killed when its using
            // block ends.
            using (var sourceServer = new StandInServer())
            using (var destServer = new StandInServer())
            {
                await SeedNodeAsync(await LoginAsync(sourceServer.Address));

                // After the six login lines, the answers are node number 12 and one reply letter.
                var (code, output) = await RunServerCopyAsync(sourceServer.Address, "admin", destServer.Address, "12", "Д");

                // Passing output as the message shows the program's console text when the exit
                // code is not 0.
                Assert.True(code == 0, output);
                var node = await new NodesClient(await LoginAsync(destServer.Address)).GetNodeByNumberAsync(12, withEquipment: true, withConnectionPolls: true);
                Assert.Equal("Котельная", node.Node.Title);
                Assert.Equal(2, node.Equipment.Length);
                var meter = node.Equipment.Single(x => x.SerialNumber == "43001");
                var counter = node.Equipment.Single(x => x.SerialNumber == "51002");
                // Measure points are ordered by title so the check does not depend on list order.
                // The pairs show which copied device each point links to.
                Assert.Equal(new[] { ("ГВС", meter.Id), ("Отопление", meter.Id), ("ХВС", counter.Id) },
                    node.MeasurePoints.Select(x => (x.Title, x.DeviceId.Value)).OrderBy(x => x.Title).ToArray());
                var connection = Assert.Single(node.PollConnections);
                Assert.Equal("+79990001122", connection.DialNumber);
                // The single connection must list both devices in the order meter, counter.
                Assert.Equal(new[] { meter.Id, counter.Id }, connection.EquipmentIdList);
                // The boolean flags choose which parts of the point are loaded. Cells and
                // PollTaskList are read from the result.
                var heating = await new MeasurePointsClient(await LoginAsync(destServer.Address)).GetByIdAsync(node.MeasurePoints.Single(x => x.Title == "Отопление").Id,
                    false, true, true, false, true, false, false, false, false, false, false);
                var cell = Assert.Single(heating.Cells);
                Assert.Equal((7, meter.Id), (cell.CellId.Value, cell.EquipmentId.Value));
                var autoPoll = Assert.Single(heating.PollTaskList);
                // The auto-poll entry must point at the destination's connection Id and keep the
                // seeded 3 attempts and start time 120.
                Assert.Equal((connection.Id, 3, (short)120), (autoPoll.PollConnectionId, autoPoll.MaxAttempts, autoPoll.Schedule.StartTime));
                Assert.Contains("Создание резервной копии... готово", output);
            }
        }

        /// <summary>
        /// The destination already holds the same node 12 and the same devices. The answers are 12,
        /// then 2, then the new number 13, then one reply letter.
        /// </summary>
        [Fact]
        public async Task NodeNumberTakenOnDestination_NewNumberAndExistingEquipmentSharedNotDuplicated()
        {
            using (var sourceServer = new StandInServer())
            using (var destServer = new StandInServer())
            {
                await SeedNodeAsync(await LoginAsync(sourceServer.Address));
                var dest = await LoginAsync(destServer.Address);
                await SeedNodeAsync(dest);

                var (code, output) = await RunServerCopyAsync(sourceServer.Address, "admin", destServer.Address, "12", "2", "13", "Н");

                Assert.True(code == 0, output);
                // The check expects exactly the two seeded devices, both shared. The copy must
                // reuse them, not create new ones.
                var equipment = (await new EquipmentClient(dest).GetEquipmentListAsync(new int[0])).List;
                Assert.Equal(2, equipment.Length);
                Assert.All(equipment, x => Assert.True(x.IsShared));
                var node = await new NodesClient(dest).GetNodeByNumberAsync(13, withEquipment: true);
                Assert.Equal(equipment.Select(x => x.Id), node.Equipment.Select(x => x.Id));
                // equipment[0] and equipment[1] are taken to be the meter and the counter, in that
                // list order.
                Assert.Equal(new[] { ("ГВС", equipment[0].Id), ("Отопление", equipment[0].Id), ("ХВС", equipment[1].Id) },
                    node.MeasurePoints.Select(x => (x.Title, x.DeviceId.Value)).OrderBy(x => x.Title).ToArray());
            }
        }

        /// <summary>
        /// The source login uses a wrong password, so the program must stop with exit code 1 and
        /// never print its copy progress.
        /// </summary>
        [Fact]
        public async Task WrongPassword_StopsBeforeCopying()
        {
            using (var sourceServer = new StandInServer())
            {
                var (code, output) = await RunServerCopyAsync(sourceServer.Address, "wrong", sourceServer.Address, "12", "Н");

                Assert.Equal(1, code);
                Assert.Contains("Копирование прервано.", output);
                Assert.DoesNotContain("Копируется", output);
            }
        }

        /// <summary>
        /// Объект учёта №12: два прибора, подключение GSM к ним и три точки учёта, привязанные к приборам;
        /// у точки "Отопление" - ячейка прибора и автоопрос по подключению GSM.
        /// </summary>
        private static async Task SeedNodeAsync(RestClient client)
        {
            // Node 12 on the given server. The two devices, the connection and the points below
            // all hang on its Id.
            int nodeId = (await new NodesClient(client).CreateAsync(new EditNodeRequestParameters { Node = new Node { Title = "Котельная", Number = 12 } })).Id;
            var equipment = new EquipmentClient(client);
            int meter = (await equipment.CreateEquipmentAsync(nodeId, new Equipment { EquipmentModelId = 4, SerialNumber = "43001", NetworkAddress = "1" })).Id;
            int counter = (await equipment.CreateEquipmentAsync(nodeId, new Equipment { EquipmentModelId = 9, SerialNumber = "51002", NetworkAddress = "2" })).Id;
            // Both devices are put on one GSM connection. Its Id is then read back, because
            // auto-poll needs it.
            await equipment.SetNodeConnectionsAsync(nodeId, null, new[] { new PollConnection { Title = "GSM", DialNumber = "+79990001122", EquipmentIdList = new[] { meter, counter } } });
            int connectionId = (await new NodesClient(client).GetNodeByIdAsync(nodeId, withConnectionPolls: true)).PollConnections.Single().Id;
            foreach (var (title, device) in new[] { ("Отопление", meter), ("ГВС", meter), ("ХВС", counter) })
            {
                // Only the heating point gets a device cell (cell 7, T_in, daily data); the other
                // two get an empty array.
                var cells = title == "Отопление" ? new[] { new DeviceCellObject { Parameter = DataParameter.T_in, DataType = DeviceDataType.Day, CellId = 7, EquipmentId = device } } : new DeviceCellObject[0];
                int id = (await new MeasurePointsClient(client).CreateMeasurePointAsync(new EditMeasurePointRequestParameters
                {
                    MeasurePoint = new MeasurePoint { Title = title, FullTitle = "Котельная - " + title, NodeId = nodeId, DeviceId = device },
                    SetDevice = true,
                    Device = new DeviceMeasurePointLink { DeviceId = device, Cells = cells }
                })).Id;
                // Only the heating point gets auto-poll: the GSM connection, daily data, 3
                // attempts and start time 120.
                if (title == "Отопление")
                    await new MeasurePointsClient(client).SetAutoPollAsync(id, new SetMeasurePointAutoPollRequest { Schedules = new[] { new AutoPollParameters { PollConnectionId = connectionId,
                        RequestedDataMask = DeviceDataType.Day, TaskSchedule = new UpdatePollTaskScheduleRequestParameters { MaxAttempts = 3, Schedule = new Schedule { StartTime = 120 } } } } });
            }
        }

        /// <summary>
        /// Запускает ServerCopy с ответами на его вопросы (вход admin на оба сервера) и возвращает код завершения и вывод.
        /// </summary>
        private static async Task<(int, string)> RunServerCopyAsync(Uri source, string sourcePassword, Uri dest, params string[] answers)
        {
            // Lines in order: source address, admin, source password, destination address, admin,
            // admin, then the answers. The final "\n" completes the last line for line-based
            // reads.
            var input = string.Join("\n", new[] { source.ToString(), "admin", sourcePassword, dest.ToString(), "admin", "admin" }.Concat(answers)) + "\n";
            var output = new StringWriter();
            // The old streams are saved and the finally block restores them, even if Main throws.
            var (oldIn, oldOut) = (Console.In, Console.Out);
            Console.SetIn(new StringReader(input));
            Console.SetOut(output);
            try
            {
                // global:: is needed because inside namespace Rallatro.Tests.ServerCopy the name
                // ServerCopy would resolve to this namespace. Main is awaited before output is
                // read, so the output is complete.
                return (await global::ServerCopy.Program.Main(new string[0]), output.ToString());
            }
            finally
            {
                Console.SetIn(oldIn);
                Console.SetOut(oldOut);
            }
        }

        private static async Task<RestClient> LoginAsync(Uri address)
        {
            // A new REST client logged in as admin/admin under the name "Tests". Each call gives a
            // separate session.
            var client = new RestClient { BaseAddress = address };
            await client.Authenticate(new BasicAuthenticationInfo("admin", "admin"), "Tests", CancellationToken.None);
            return client;
        }
    }
}
