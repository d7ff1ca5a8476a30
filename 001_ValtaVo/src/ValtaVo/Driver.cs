using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rallatro.Core;

namespace Rallatro.Plugins.ValtaVo
{
    /// <summary>
    /// Базовый класс драйвера: сопоставляет параметры архива ячейкам прибора и находит прибор на сервере.
    /// </summary>
    public abstract class Driver
    {
        /// <summary>
        /// Подключение к серверу.
        /// </summary>
        protected readonly RallatroServer Server;

        /// <summary>
        /// Конструктор класса.
        /// </summary>
        /// <param name="server">Подключение к серверу.</param>
        protected Driver(RallatroServer server)
        {
            Server = server;
        }

        /// <summary>
        /// Возвращает код ячейки для заданного параметра.
        /// </summary>
        /// <param name="paramName">Системное имя параметра.</param>
        public abstract string GetCellCode(string paramName);

        /// <summary>
        /// Возвращает оборудование с заданным серийным номером вместе с привязками ячеек или null, если его нет.
        /// </summary>
        /// <param name="serialNumber">Серийный номер прибора.</param>
        /// <param name="deviceName">Название прибора в архиве.</param>
        internal async Task<Equipment> GetDeviceWithBindings(string serialNumber, string deviceName)
        {
            Equipment[] list = await Server.Equipment.GetListAsync();
            Equipment device = list?.FirstOrDefault(x => x.SerialNumber == serialNumber);
            if (device == null)
                return null;

            await device.RefreshAsync(EquipmentInfo.Bindings);
            return device;
        }

        /// <summary>
        /// Возвращает записи архива за период со значениями по кодам ячеек.
        /// </summary>
        internal DeviceDataRecord[] GetData(Archive archive, DateTime startDate, DateTime endDate)
        {
            ArchiveData data = archive.GetData();
            string[] codes = data.paramNames.Select(GetCellCode).ToArray();
            List<DeviceDataRecord> result = new List<DeviceDataRecord>();

            foreach (ArchiveDataRecord record in data.Data)
            {
                if (record.DateTime < startDate || record.DateTime > endDate)
                    continue;

                DeviceDataRecord deviceRecord = new DeviceDataRecord() { DateTime = record.DateTime };
                for (int i = 0; i < codes.Length; i++)
                    deviceRecord.Values[codes[i]] = record.Params[i];
                result.Add(deviceRecord);
            }

            return result.ToArray();
        }

        /// <summary>
        /// Возвращает число параметров архива, ячейки которых связаны с точкой учета.
        /// </summary>
        internal int GetCountLinkedCells(Archive archive, DeviceCell[] cells, MeasurePoint measurePoint)
        {
            return archive.GetData().paramNames.Select(GetCellCode).Distinct()
                .Count(code => cells.Any(x => x.MeasurePoint == measurePoint && x.Cell.DriverCode == code));
        }
    }
}
