using System;
using Rallatro.Data;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Deletion request for a single interval, from StartDate to EndDate, for one DataType.
    /// DeleteConsumptionDataRequestParams takes an array of intervals instead.
    /// </summary>
    [RallatroSerializable]
    public class DeleteMeasurePointConsumptionRequest
    {
        /// <summary>
        /// Идентификатор точки учета
        /// </summary>
        public int MeasurePointId;

        /// <summary>
        /// Тип запрашиваемых данных
        /// </summary>
        public DeviceDataType DataType;

        /// <summary>
        /// Начало выбираемого интервала
        /// </summary>
        public DateTime StartDate;

        /// <summary>
        /// Окончание выбираемого интервала
        /// </summary>
        public DateTime EndDate;
    }
}
