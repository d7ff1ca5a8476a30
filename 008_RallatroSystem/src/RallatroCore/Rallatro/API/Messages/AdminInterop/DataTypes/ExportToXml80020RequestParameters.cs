using System;
using Rallatro.Data;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Export request for one measure point between StartDate and EndDate. Unlike the consumption
    /// requests, it carries no DeviceDataType. ExportToXml80020ResponseParameters holds the result
    /// as a byte array.
    /// </summary>
    [RallatroSerializable]
    public class ExportToXml80020RequestParameters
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
        /// Запрашиваемый интервал осреднения
        /// </summary>
        public ElectricPowerAveraging AveragingInterval;
    }
}
