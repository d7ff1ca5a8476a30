/*
 * Creates an equipment model whose driver declares two configuration parameters and registers a
 * device of that model. It imports that device's configuration twice as XML on consecutive days,
 * with the second import carrying only the first parameter. It then checks that the latest
 * configuration combines both days while a one-day query returns only the first import.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Rallatro.Http.Api;
using Xunit;

namespace Rallatro.Tests.SdkJobs
{
    public class SdkDeviceConfigTests : IClassFixture<StandInFixture>
    {
        private readonly StandInFixture _standIn;

        public SdkDeviceConfigTests(StandInFixture standIn) { _standIn = standIn; }

        [Fact]
        public async Task DeviceConfiguration_ImportedTwice_LatestAndPeriodAreRead()
        {
            var server = await _standIn.ConnectAsync();
            // Модель с драйвером и его параметрами конфигурации (настоящий сервер берет их из описаний драйверов).
            var driver = new Models.EquipmentDriverInterface { Cells = new List<Models.Cell>(), Adapters = new Models.Adapter[0], Protocols = new List<Models.Protocol>(),
                ConfigParams = new[] { new Models.DeviceConfigParam { Id = 1, Title = "Договорной расход" }, new Models.DeviceConfigParam { Id = 2, Title = "Схема" } } };
            // The model is created through EquipmentModelsClient and then looked up again in the
            // SDK's model list by id, so NewEquipment receives the SDK's own model object.
            var saved = await new EquipmentModelsClient(server.RestClient).CreateAsync(new Models.EquipmentModel
                { Title = "ТВ7", StateRegisterNumbers = new List<Models.StateRegisterNumber>(), DataInterface = new Models.EquipmentDataInterface { Driver = driver } });
            var equipment = server.Equipment.NewEquipment((await server.Equipment.GetModelListAsync()).Single(m => m.Id == saved.Id), "2001");
            await equipment.SaveAsync();
            var day = new DateTime(2026, 3, 1);
            // Each value becomes one record dated at date, with a parameter id equal to its
            // 1-based position, which matches Ids 1 and 2 declared on the driver.
            Task Import(DateTime date, params string[] values) => equipment.Data.ImportConfigDataAsync(Encoding.UTF8.GetBytes("<ArrayOfDeviceConfigRecordForUnloading>"
                + string.Concat(values.Select((v, i) => $"<DeviceConfigRecordForUnloading><DateTime>{date:s}</DateTime><ParamterId>{i + 1}</ParamterId><ParameterValue>{v}</ParameterValue></DeviceConfigRecordForUnloading>"))
                + "</ArrayOfDeviceConfigRecordForUnloading>"));

            await Import(day, "10", "закрытая");
            // Only parameter 1 is imported again, now as 12; parameter 2 keeps its value from the
            // first day, and latest still reports it.
            await Import(day.AddDays(1), "12");
            var latest = await equipment.Data.GetLatestConfigDataAsync();
            // Passing day as both bounds selects only the first import, whose values are expected
            // in parameter order: 10, then the scheme value.
            var firstDay = await equipment.Data.GetConfigDataAsync(day, day);

            Assert.Equal(new[] { "Договорной расход=12", "Схема=закрытая" }, latest.Select(r => r.Param.Title + "=" + r.Value).OrderBy(x => x));
            Assert.Equal(new[] { "10", "закрытая" }, firstDay.Select(r => r.Value));
            await server.DisconnectAsync();
        }
    }
}
