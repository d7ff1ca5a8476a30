using Rallatro.Core;

namespace Rallatro.Models.Data
{
    /// <summary>
    ///     Последние данные для точки учета.
    /// </summary>
    public class MeasurePointLastData
    {
        /// <summary>
        ///     Идентификатор точки учета.
        /// </summary>
        public int MeasurePointId { get; set; }

        /// <summary>
        ///     Тип ресурса.
        /// </summary>
        public ResourceKind ResourceKind { get; set; }

        /// <summary>
        ///     Коэффициент ТН.
        /// </summary>
        public float VoltageRatio { get; set; }

        /// <summary>
        ///     Коэффициент ТТ.
        /// </summary>
        public float CurrentRatio { get; set; }

        /// <summary>
        ///     Показания тарифов.
        /// </summary>
        public MeasurePointLastConsumption Consumption { get; set; }

        /// <summary>
        ///     Показания итоговых значений.
        /// </summary>
        public MeasurePointLastTotals Totals { get; set; }
    }
}
