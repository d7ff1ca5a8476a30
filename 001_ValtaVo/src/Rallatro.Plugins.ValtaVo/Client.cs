/*
 * Finds equipment by serial number through the static Server, loads that device's bindings,
 * collects the distinct measure points of a set of cells, and reports whether saving data is
 * permitted. Server must be assigned before any member is used.
 */
using Rallatro;
using Rallatro.Administration;
using Rallatro.Core;
using System.Collections.Generic;

namespace Rallatro.Plugins.ValtaVo
{
    class Client
    {
        public static RallatroServer Server { get; set; }

        /// <summary>
        /// Возвращает оборудование с заданным серийным номером
        /// </summary>
        /// <param name="deviceSerialNumber">Серийный номер</param>
        static Equipment GetDevice(string deviceSerialNumber)
        {
            var equipments = Server.Equipment.GetList();
            // A null or empty equipment list yields null, the same as when no serial number
            // matches.
            if (equipments == null || equipments.Length == 0)
                return null;
            foreach (var eqp in equipments)
            {
                // The scan is linear, and the first device whose serial number is exactly equal is
                // returned.
                if (eqp.SerialNumber == deviceSerialNumber)
                    return eqp;
            }
            return null;
        }

        /// <summary>
        /// Возвращает привязку счетчика с заданным серийным номером
        /// </summary>
        internal static EquipmentBindings GetDeviceBindings(string deviceSerialNumber)
        {
            var eqp = GetDevice(deviceSerialNumber);
            if (eqp == null)
                return null;
            // Bindings are refreshed on each call before being read.
            eqp.Refresh(EquipmentInfo.Bindings);
            return eqp.Bindings;
        }

        /// <summary>
        /// Возвращает список точек учета, к которым привязаны ячейки
        /// </summary>
        internal static MeasurePoint[] GetMesuarePoints(DeviceCell[] cells)
        {
            List<MeasurePoint> points = new List<MeasurePoint>();
            foreach(DeviceCell cell in cells)
            {
                // Duplicates are dropped and first-seen order is kept: cells on points A, B, A
                // give [A, B].
                if (!points.Contains(cell.MeasurePoint))
                    points.Add(cell.MeasurePoint);
            }
            return points.ToArray();
        }

        internal static bool IsSaveDataAllowed
        {
            get
            {
                // The permission is checked on every access, not cached.
                return Server.IsPermissionGranted(AccessRight.SaveData);
            }
        }
    }
}
