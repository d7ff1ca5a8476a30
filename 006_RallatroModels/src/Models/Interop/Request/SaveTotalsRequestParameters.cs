using System.ComponentModel.DataAnnotations;
using Rallatro.Data;

namespace Rallatro.Interop {

    /// <summary>
    /// Запрос на сохранение показаний.
    /// </summary>
    public class SaveTotalsRequestParameters {
        /// <summary>
        /// Коллекция сохраняемых показаний.
        /// </summary>
        [Required]
        public MeasurePointDataTotalsRecord[] TotalsRecordObjects { get; set; } = null!;
        /// <summary>
        /// Коллекция единиц измерения сохраняемых показаний.
        /// </summary>
        public UnitOfMeasurementObject[] UnitsOfMeasurement { get; set; } = null!;
    }

    /// <summary>
    /// Запрос на сохранение данных.
    /// </summary>
    public class SaveDataRequestParams {
        /// <summary>
        /// Данные потребления.
        /// </summary>
        [Required]
        public SaveConsumptionParameters Consumption { get; set; } = null!;
        /// <summary>
        /// Данные о показаниях.
        /// </summary>
        [Required]
        public MeasurePointDataTotalsRecord[] Totals { get; set; } = null!;
        /// <summary>
        /// Единица измерения.
        /// </summary>
        public UnitOfMeasurementObject[] UnitsOfMeasurement { get; set; } = null!;
    }
}
