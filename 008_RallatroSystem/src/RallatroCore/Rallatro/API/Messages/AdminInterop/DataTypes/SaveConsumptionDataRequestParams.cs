using Rallatro.Data;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Параметры запроса о сохранении данных об архивном потреблении
    /// </summary>
    [RallatroSerializable]
    public class SaveConsumptionDataRequestParams
    {
        /// <summary>
        /// Идентификатор точки учета
        /// </summary>
        public int MeasurePointId;

        /// <summary>
        /// Тип данных
        /// </summary>
        public DeviceDataType DataType;

        /// <summary>
        /// Записи о потреблениях
        /// </summary>
        public ConsumptionRecordObject[] Consumption;

        /// <summary>
        /// Перезаписывать существующие записи в БД
        /// </summary>
        public bool OverwriteExisting;

        /// <summary>
        /// Тип данных по электроэнергии
        /// </summary>
        public ElectricDataKind ElectricDataKind;

        /// <summary>
        /// Единицы измерения величин
        /// </summary>
        public UnitOfMeasurementObject[] UnitsOfMeasurement;

        /// <summary>
        /// Рассчитывать давление как абсолютное или как избыточное.
        /// </summary>
        public PressureType PressureType = PressureType.Absolute;
    }
}
