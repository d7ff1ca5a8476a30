using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Rallatro.Data;
using Rallatro.Networking;
using Rallatro.Plugins.ValtaVo;
using Rallatro.Http;
using Rallatro.Tests.DatabaseRestore;
using Xunit;

namespace Rallatro.Tests.ValtaVo
{
    public class ImportTests : IDisposable
    {
        /// <summary>
        /// The K20 files are written here, and the form's source is set to this folder.
        /// </summary>
        readonly string directory = Path.Combine(Path.GetTempPath(), "k20-" + Guid.NewGuid().ToString("N"));
        readonly StandInServer standIn = new StandInServer();
        readonly RallatroServer server = new RallatroServer();

        static readonly DateTime First = new DateTime(2024, 3, 15, 1, 0, 0);

        public ImportTests()
        {
            Directory.CreateDirectory(directory);
            TestDisplay.Ensure();
            SettingsLoader.Initialize();
        }

        public void Dispose()
        {
            server.Dispose();
            standIn.Dispose();
            Directory.Delete(directory, true);
        }

        async Task<int> Post(ApiRouteBuilder route, JObject body)
        {
            // Each create call returns the new record as JSON; its "Id" is passed into later seed
            // requests.
            var result = await server.RestClient.PostAsync<JObject>(route.ToString(), body);
            return (int)result["Id"];
        }

        /// <summary>
        /// Узел с прибором КАРАТ 12345 и точкой учета ГВС, к параметрам которой привязаны ячейки прибора.
        /// </summary>
        async Task<int> SeedKaratWithHotWaterPoint()
        {
            await server.ConnectAsync(standIn.Address, new BasicAuthenticationInfo("admin", "admin"));
            int status = await Post(ApiRouteBuilder.CreateDefault("Core/ServicingStatuses"), JObject.FromObject(new { Title = "Обслуживается" }));
            // The driver codes "00", "01", "02" and "13" equal the column codes 0x00, 0x01, 0x02
            // and 0x13 written by WriteHourFile, and the cells give them the names E1, G1, P1 and
            // T2.
            int model = await Post(ApiRouteBuilder.CreateDefault("Core/EquipmentModels"), JObject.FromObject(new
            {
                Title = "КАРАТ-306",
                StateRegisterNumbers = new string[0], Modifications = new object[0],
                DataInterface = new
                {
                    Driver = new
                    {
                        Features = "UseDeviceCell",
                        Cells = new[] { Cell(1, "E1", "00"), Cell(2, "G1", "01"), Cell(3, "P1", "02"), Cell(4, "T2", "13") },
                        Adapters = new object[0], Protocols = new object[0], ConfigParams = new object[0]
                    }
                }
            }));
            int node = await Post(ApiRouteBuilder.CreateDefault("Core/Nodes"), JObject.FromObject(new { Node = new { Title = "Дом 1", Type = "Node" } }));
            // 12345 is the serial carried by the first K20 file; the second file uses 99999, which
            // no seeded device has.
            int device = await Post(ApiRouteBuilder.CreateDefault("Core/Equipment").AddParameter("nodeId", node), JObject.FromObject(new { EquipmentModelId = model, SerialNumber = "12345", PollSettings = new { }, LastReadParameters = new { } }));
            // The bindings attach cells to point parameters: cell 1 (E1) to Q_in, cell 2 (G1) to
            // M_in, cell 3 (P1) to P_in and cell 4 (T2) to T_in.
            return await Post(ApiRouteBuilder.CreateDefault("Core/MeasurePoints"), JObject.FromObject(new
            {
                MeasurePoint = new { Title = "ГВС", NodeId = node, SystemType = "HotWater", ServicingStatusId = status, DeviceId = device, SelectedParamsList = new[] { "M_in", "Q_in", "P_in", "T_in" } },
                Device = new
                {
                    DeviceId = device,
                    Cells = new[] { Binding(1, "Q_in"), Binding(2, "M_in"), Binding(3, "P_in"), Binding(4, "T_in") }
                }
            }));
        }

        static object Cell(int id, string name, string code) => new { Id = id, Name = name, DataType = "Hour", DriverCode = code };

        static object Binding(int cell, string parameter) => new { CellId = cell, Parameter = parameter, DataType = "Hour" };

        /// <summary>
        /// Writes an hourly archive (0x1C) with two records starting at First. In the second record
        /// heat is 0.25, mass 11, pressure 5.5 and temperature 71.
        /// </summary>
        void WriteHourFile(string fileName, string serial) => K20File.Write(directory, fileName, 0x1C, 0x01, 0, "КАРАТ-306", serial,
            (0x0E, "Дата", new[] { First.ToOADate(), First.AddHours(1).ToOADate() }),
            (0x00, "Тепло", new[] { 0.5, 0.25 }),
            (0x01, "Масса", new[] { 10.0, 11.0 }),
            (0x02, "Давл.", new[] { 5.0, 5.5 }),
            (0x13, "Темп.", new[] { 70.5, 71.0 }));

        [Fact]
        public async Task FormImportsKnownDeviceAndReportsUnknownOne()
        {
            int pointId = await SeedKaratWithHotWaterPoint();
            WriteHourFile("0001H_01.K20", "12345");
            WriteHourFile("0002H_01.K20", "99999");

            var form = new MainForm(server);
            var completed = new TaskCompletionSource<RunWorkerCompletedEventArgs>();
            // TrySetResult completes the task once and ignores any later raise of the event.
            form.ImportCompleted += (s, e) => completed.TrySetResult(e);
            form.SetSource(directory);
            form.StartImport();
            // A stuck import fails after 60 s instead of blocking the test run.
            Assert.Same(completed.Task, await Task.WhenAny(completed.Task, Task.Delay(60000)));
            Assert.Null(completed.Task.Result.Error);

            // Maps each listed file name to the status text in sub-item 5; Single requires exactly
            // one ListView on the form.
            var files = form.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>().ToDictionary(x => x.Text, x => x.SubItems[5].Text);
            Assert.Equal("Успех", files["0001H_01.K20"]);
            Assert.Equal("Устройство с серийным номером 99999 не найдено в ЛЭРС УЧЕТ", files["0002H_01.K20"]);

            // последняя сохраненная запись — второй час архива
            var point = await server.MeasurePoints.GetByIdAsync(pointId);
            var last = await point.Data.GetLastConsumptionAsync();
            Assert.Equal(DeviceDataType.Hour, last.DataType);
            // The stored timestamp of the last record is First plus one hour.
            Assert.Equal(First.AddHours(1), last.DateTime);
            Assert.Equal(0.25, last.GetValue(DataParameter.Q_in));
            Assert.Equal(11.0, last.GetValue(DataParameter.M_in));
            Assert.Equal(6.5, last.GetValue(DataParameter.P_in));   // избыточное давление архива сохраняется абсолютным (+1)
            Assert.Equal(71.0, last.T_in);
        }
    }
}
