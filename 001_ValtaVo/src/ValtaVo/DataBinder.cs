using System.Linq;
using Rallatro.Core;
using Rallatro.Data;

namespace Rallatro.Plugins.ValtaVo
{
    /// <summary>
    /// Раскладывает записи прибора по параметрам точки учета согласно привязке ячеек оборудования.
    /// </summary>
    internal class DataBinder
    {
        private readonly MeasurePoint measurePoint;

        private readonly DeviceCell[] cells;

        /// <summary>
        /// Конструктор класса.
        /// </summary>
        /// <param name="measurePoint">Точка учета, для которой собираются данные.</param>
        /// <param name="bindings">Привязки ячеек оборудования.</param>
        internal DataBinder(MeasurePoint measurePoint, EquipmentBindings bindings)
        {
            this.measurePoint = measurePoint;
            cells = bindings.Cells.Where(x => x.MeasurePoint != null && x.MeasurePoint.Id == measurePoint.Id).ToArray();
        }

        /// <summary>
        /// Возвращает записи потребления заданного типа данных.
        /// </summary>
        internal MeasurePointConsumptionRecordCollection BindConsumption(DeviceDataRecord[] deviceData, DeviceDataType dataType)
        {
            MeasurePointConsumptionRecordCollection result = new MeasurePointConsumptionRecordCollection(dataType);
            foreach (DeviceDataRecord deviceRecord in deviceData)
            {
                MeasurePointConsumptionRecordWater record = new MeasurePointConsumptionRecordWater(deviceRecord.DateTime);
                if (Bind(deviceRecord, record))
                    result.Add(record);
            }

            return result;
        }

        /// <summary>
        /// Возвращает записи интеграторов.
        /// </summary>
        internal MeasurePointTotalsRecordCollection BindTotals(DeviceDataRecord[] deviceData)
        {
            MeasurePointTotalsRecordCollection result = new MeasurePointTotalsRecordCollection();
            foreach (DeviceDataRecord deviceRecord in deviceData)
            {
                MeasurePointTotalsRecordWater record = new MeasurePointTotalsRecordWater(deviceRecord.DateTime);
                if (Bind(deviceRecord, record))
                    result.Add(record);
            }

            return result;
        }

        /// <summary>
        /// Переносит в запись значения ячеек, связанных с параметрами точки учета; возвращает false, если таких нет.
        /// </summary>
        private bool Bind(DeviceDataRecord deviceRecord, DataRecord record)
        {
            bool bound = false;
            foreach (DeviceCell cell in cells)
            {
                double? value;
                if (deviceRecord.Values.TryGetValue(cell.Cell.DriverCode, out value) && value.HasValue)
                {
                    record.SetValue(cell.DataParameter, value);
                    bound = true;
                }
            }

            return bound;
        }
    }
}
