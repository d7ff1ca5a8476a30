using Rallatro.Data;
using Rallatro.Http;
using Rallatro.Http.Data;
using Rallatro.Interop;
using Rallatro.Models;
using Rallatro.Utils;
using Microsoft.AspNetCore.SignalR.Client;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace Rallatro.Core
{
    /// <summary>
    /// Реализация интерфейса доступа к данным устройства.
    /// </summary>
    public sealed class EquipmentData : IEquipmentData
    {
        private Equipment _hostEquipment;

        internal EquipmentData(Equipment hostEquipment)
        {
            _hostEquipment = hostEquipment ?? throw new ArgumentNullException(nameof(hostEquipment));
        }

        /// <summary>
        /// Возвращает записи о событиях, хранящихся в устройстве, синхронно.
        /// </summary>
        /// <param name="startDate">Дата, с которой необходимо выбрать записи.</param>
        /// <param name="endDate">Дата, по которую необходимо выбрать записи.</param>
        public DeviceEventRecord[] GetDeviceEvents(DateTime startDate, DateTime endDate) => GetDeviceEventsAsync(startDate, endDate).GetAwaiter().GetResult();

        /// <summary>
        /// Возвращает записи о событиях, хранящихся в устройстве, асинронно.
        /// </summary>
        /// <param name="startDate">Дата, с которой необходимо выбрать записи.</param>
        /// <param name="endDate">Дата, по которую необходимо выбрать записи.</param>
        public async Task<DeviceEventRecord[]> GetDeviceEventsAsync(DateTime startDate, DateTime endDate)
        {
            // Equal dates are allowed; only a start later than the end is rejected.
            if (startDate > endDate)
                ThrowHelper.ThrowStartDateIsGreaterThanEndDateException(startDate, endDate);

            var apiResult = await _hostEquipment.Server.RestClient.GetDeviceEvents(_hostEquipment.Id, startDate, endDate).ConfigureAwait(false);

            var result = new DeviceEventRecord[apiResult.Length];

            for (int i = 0; i < apiResult.Length; i++)
            {
                var x = apiResult[i];
                // The result keeps the API's order and length; an empty API result gives an empty
                // array.
                result[i] = new DeviceEventRecord(x.ArchiveType, x.HeatLeadIn, x.ChannelNumber, x.StartDateTime, x.EndDateTime, x.Duration, x.EventCode, x.Description, x.Importance);
            }

            return result;
        }

        /// <summary>
        /// Удаляет записи о событиях, хранящихся в устройстве, синхронно.
        /// </summary>
        /// <param name="interval">Интервал, записи о событиях в котором необходимо удалить.</param>
        public void DeleteDeviceEvents(DateTimeInterval interval) => SyncHelper.UnwrapAggregate(() => DeleteDeviceEventsAsync(interval).Wait());

        /// <summary>
        /// Удаляет записи о событиях, хранящихся в устройстве, асинронно.
        /// </summary>
        /// <param name="interval">Интервал, записи о событиях в котором необходимо удалить.</param>
        public Task DeleteDeviceEventsAsync(DateTimeInterval interval)
        {
            if (interval == null)
                throw new ArgumentNullException(nameof(interval));
            
            // default(DateTime) is treated as "not set", so an interval with DateTime.MinValue at
            // either end is rejected before the order check.
            if (interval.StartDateTime == default(DateTime) || interval.EndDateTime == default(DateTime))
                throw new ArgumentException("Даты начала и окончания интервала должны быть заданы.", nameof(interval));

            if (interval.StartDateTime > interval.EndDateTime)
                ThrowHelper.ThrowStartDateIsGreaterThanEndDateException(interval.StartDateTime, interval.EndDateTime);

            var server = _hostEquipment.Server;
            // Deletion gets twice the server's default timeout, read as seconds: a default of 30
            // gives TimeSpan.FromSeconds(60).
            return server.RestClient.DeleteDeviceEvents(_hostEquipment.Id, interval.StartDateTime, interval.EndDateTime, TimeSpan.FromSeconds(server.DefaultRequestTimeout * 2));
        }

        /// <summary>
        /// Возвращает данные конфигурации устройства асинхронно.
        /// </summary>
        /// <param name="startDate">Дата начала периода запрашиваемых данных.</param>
        /// <param name="endDate">Дата окончания периода запрашиваемых данных.</param>
        public async Task<DeviceConfigRecord[]> GetConfigDataAsync(DateTime startDate, DateTime endDate)
        {
            var result = await _hostEquipment.Client.GetDeviceConfig(_hostEquipment.Id.ToId(), startDate, endDate).ConfigureAwait(false);
            return DeviceConfigFromResult(result);
        }

        /// <summary>
        /// Возвращает данные последней выгрузки конфигурации устройства асинхронно.
        /// </summary>
        public async Task<DeviceConfigRecord[]> GetLatestConfigDataAsync()
        {
            var result = await _hostEquipment.Client.GetLatestDeviceConfig(_hostEquipment.Id.ToId()).ConfigureAwait(false);
            return DeviceConfigFromResult(result);
        }

        private DeviceConfigRecord[] DeviceConfigFromResult(IEnumerable<DeviceConfigParameterValue> values)
        {
            var list = new List<DeviceConfigRecord>();

            foreach (var item in values)
            {
                // Every returned ParamId must exist in the model's driver description; one unknown
                // id fails the whole call and no partial array is returned.
                var param = _hostEquipment.Model.DataInterface.Driver.GetConfigParamById(item.ParamId);
                if (param == null)
                    throw new ArgumentException($"Параметр с кодом {item.ParamId} отсутствует в описании цифрового интерфейса устройства {_hostEquipment.Model.Title}.");

                var record = new DeviceConfigRecord(item.Date, param, item.ParamValue);
                list.Add(record);
            }

            return list.ToArray();
        }

        /// <summary>
        /// Выгружает в виде файла последнюю считанную из устройства конфигурацию.
        /// </summary>
        public Task<byte[]> ExportLastConfigDataAsync() => ExportConfigDataAsync(getLatestData: true, startDate: DateTime.MinValue, endDate: DateTime.MinValue);

        /// <summary>
        /// Выгружает в виде файла конфигурацию из архива устройства.
        /// </summary>
        /// <param name="startDate">Дата начала периода.</param>
        /// <param name="endDate">Дата окончания периода.</param>
        public Task<byte[]> ExportConfigDataAsync(DateTime startDate, DateTime endDate) => ExportConfigDataAsync(getLatestData: false, startDate, endDate);

        /// <summary>
        /// When getLatestData is true, startDate and endDate are ignored; the latest export passes
        /// DateTime.MinValue only to fill them.
        /// </summary>
        private async Task<byte[]> ExportConfigDataAsync(bool getLatestData, DateTime startDate, DateTime endDate)
        {
            using (var stream = new MemoryStream())
            {
                try
                {
                    var data = getLatestData ? await GetLatestConfigDataAsync() : await GetConfigDataAsync(startDate, endDate);
                    // Each record goes through the explicit conversion to
                    // DeviceConfigRecordForUnloading. Import deserializes that same array type, so
                    // an exported file can be imported back.
                    var forUnloading = data.Select(x => (DeviceConfigRecordForUnloading)x);
                    var serializer = new XmlSerializer(typeof(DeviceConfigRecordForUnloading[]));
                    serializer.Serialize(stream, forUnloading.ToArray());
                    // The bytes are copied out here; the return value is computed before the
                    // finally block runs.
                    return stream.ToArray();
                }
                finally
                {
                    stream.Close();
                }
            }
        }

        /// <summary>
        /// Выгружает в устройство конфигурацию из файла.
        /// </summary>
        /// <param name="data">Содержимое файла.</param>
        public async Task ImportConfigDataAsync(byte[] data)
        {
            if (data == null)
                throw new ArgumentNullException(nameof(data));

            using (var stream = new MemoryStream(data))
            {
                try
                {
                    var serializer = new XmlSerializer(typeof(DeviceConfigRecordForUnloading[]));
                    // Malformed XML makes XmlSerializer throw InvalidOperationException before the
                    // emptiness check is reached.
                    var records = (DeviceConfigRecordForUnloading[])serializer.Deserialize(stream);
                    if (records == null || records.Length == 0)
                        throw new RallatroException("В импортируемом файле отсутствуют записи.");

                    var values = GetConfigParametersListFromRecordList(records);
                    await _hostEquipment.Client.ImportDeviceConfig(values).ConfigureAwait(false);
                }
                finally
                {
                    stream.Close();
                }
            }
        }

        /// <summary>
        /// Lazy iterator: it runs only when ImportDeviceConfig enumerates it. Null entries are
        /// skipped, so an array holding only nulls passes the length check and yields an empty
        /// sequence.
        /// </summary>
        private IEnumerable<DeviceConfigParameterValue> GetConfigParametersListFromRecordList(DeviceConfigRecordForUnloading[] recordsList)
        {
            foreach (var item in recordsList)
            {
                if (item == null)
                    continue;
                // EquipmentId always comes from the host device, not from the file, so records
                // exported from one device are imported under this device's id.
                yield return new DeviceConfigParameterValue { Date = item.DateTime, EquipmentId = _hostEquipment.Id, ParamId = item.ParamterId, ParamValue = item.ParameterValue };
            }
        }
    }
}
