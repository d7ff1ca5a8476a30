using System.ComponentModel.DataAnnotations;
using Rallatro.Data;
using Rallatro.Models.Annotations;

namespace Rallatro.Interop {
    /// <summary>
    /// OverwriteExisting defaults to false. The Range attribute accepts only underlying
    /// ElectricDataKind values 0 and 1, so other enum members fail validation.
    /// </summary>
    public class SaveDataSettings {
        /// <summary>
        /// признак указывающий, что необходимо перезаписать существующую архивную запись
        /// </summary>
        public bool OverwriteExisting { get; set; }
        /// <summary>
        /// Кинд электрических данных.
        /// </summary>
        [Range (0, 1)]
        public ElectricDataKind ElectricDataKind { get; set; }
    }

    /// <summary>
    /// Запрос на сохранение данных.
    /// </summary>
    public class SaveConsumptionParameters {
        /// <summary>
        /// Коллекция данных почасового/суточного/месячного архива для записи.
        /// </summary>
        [Required]
        public MeasurePointDataConsumptionRecord[] Consumption { get; set; } = null!;

        /// <summary>
        /// Тип данных в коллекции.
        /// </summary>
        [Required]
        [DeviceDataTypes (DeviceDataType.Hour, DeviceDataType.Day, DeviceDataType.Month, DeviceDataType.Events)]
        public DeviceDataType DataType { get; set; }
        /// <summary>
        /// Тип давления для данных холодного/горячего водоснабжения.
        /// </summary>
        public PressureType PressureType { get; set; } = PressureType.None;
    }

    /// <summary>
    /// Запрос на сохранение данных.
    /// </summary>
    public class SaveConsumptionRequestParameters {
        /// <summary>
        /// Параметры сохранения данных
        /// </summary>
        [Required]
        public SaveConsumptionParameters Data { get; set; } = null!;
        /// <summary>
        /// Коллекция требуемых единиц измерения
        /// </summary>
        public UnitOfMeasurementObject[] UnitsOfMeasurement { get; set; } = null!;
    }
}
