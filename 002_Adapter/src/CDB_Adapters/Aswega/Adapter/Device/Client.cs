using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Rallatro.Administration;
using Rallatro.Core;

namespace Rallatro.Plugins.AswegaAdapter
{
    /// <summary>
    /// Обертка для работы с сервером.
    /// Класс предоставляет методы для поиска оборудования по указанному серийному номеру прибора,
    /// чтения списка каналов устройства и проверки прав на сохранение данных.
    /// </summary>
    class Client
    {
        #region Properties
        /// <summary>
        /// Подключение к серверу.
        /// </summary>
        public static RallatroServer Server { get; set; }


        /// <summary>
        /// Возвращает оборудование, которое соответствует устройству с переданным серийным номером
        /// </summary>
        /// <param name="deviceSerialNumber">Серийный номер устройства (счетчика)</param>
        private static Equipment GetDevice(string deviceSerialNumber)
        {
            // Queries the full equipment list from the server on every call. Throws if Server has
            // not been set.
            Equipment[] equipments = Server.Equipment.GetList();
            if (equipments == null || equipments.Length == 0)
                return null;
            foreach (Equipment equipment in equipments)
            {
                // Exact, case-sensitive comparison. The first match wins.
                if (equipment.SerialNumber == deviceSerialNumber)
                    return equipment;
            }

            return null;
        }
        #endregion

        /// <summary>
        /// Выполняет чтение информация о каналах устройства, путем опроса сервера.
        /// </summary>
        /// <param name="deviceSerialNumber">Серийный номер устройства (счетчика)</param>
        internal static DeviceChannel[] GetDeviceChannels(string deviceSerialNumber)
        {
            // Returns null, never an empty array, when the device is unknown or has no channels.
            Equipment equipment = GetDevice(deviceSerialNumber);

            if (equipment == null)
                return null;

            // Bindings must be refreshed before Channels is read.
            equipment.Refresh(EquipmentInfo.Bindings);

            if (equipment.Bindings.Channels == null || equipment.Bindings.Channels.Length == 0)
                return null;

            return equipment.Bindings.Channels;
        }

        /// <summary>
        /// Преобразует структуру "устройство"-"параметр" в список точек учета
        /// </summary>
        internal static MeasurePoint[] GetMesuarePoints(DeviceCell[] cells)
        {
            // Removes duplicate points and keeps them in the order first seen. Contains uses
            // MeasurePoint's Equals, and each lookup scans the list.
            List<MeasurePoint> mPoints = new List<MeasurePoint>();
            foreach (var cell in cells)
            {
                if (!mPoints.Contains(cell.MeasurePoint))
                    mPoints.Add(cell.MeasurePoint);
            }
            return mPoints.ToArray();
        }

        
        /// <summary>
        /// Преобразует структуры "устройство"-"канал" в список точек учета
        /// </summary>
        internal static MeasurePoint[] GetMesuarePoints(DeviceChannel[] channels)
        {
            // Same deduplication as for cells, applied to channels.
            List<MeasurePoint> mPoints = new List<MeasurePoint>();
            foreach (var channel in channels)
            {
                if (!mPoints.Contains(channel.MeasurePoint))
                    mPoints.Add(channel.MeasurePoint);
            }
            return mPoints.ToArray();
        }

        internal static bool IsSaveDataAllowed 
        { 
            // Asks the server on every read, so the result reflects the current rights.
            get 
            {
                // проверка наличия прав
                return Server.IsPermissionGranted(AccessRight.SaveData);
            }
        }
    }
}
