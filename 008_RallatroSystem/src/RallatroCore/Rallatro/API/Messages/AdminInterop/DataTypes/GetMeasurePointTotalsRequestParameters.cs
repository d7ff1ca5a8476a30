using System;
using Rallatro.Data;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Same fields as GetMeasurePointConsumptionRequestParameters except DataType, which this
    /// request does not carry. Each UnitsOfMeasurement entry pairs a measured parameter with a
    /// unit.
    /// </summary>
    [RallatroSerializable]
    public class GetMeasurePointTotalsRequestParameters
    {
        /// <summary>
        /// Идентификатор точки учета
        /// </summary>
        public int MeasurePointId;

        /// <summary>
        /// Начало выбираемого интервала
        /// </summary>
        public DateTime StartDate;

        /// <summary>
        /// Окончание выбираемого интервала
        /// </summary>
        public DateTime EndDate;

        /// <summary>
        /// Тип запрашиваемых данных
        /// </summary>
        public ElectricDataKind ElectricDataKind;

        /// <summary>
        /// Включать рассчитанные записи (используется только для выборки тепловых параметров)
        /// </summary>
        public bool IncludeCalculatedRecords;

        /// <summary>
        /// Единицы измерения величин
        /// </summary>
        public UnitOfMeasurementObject[] UnitsOfMeasurement;
    }
}
