using System;
using Rallatro.Core;

namespace Rallatro.Data
{
    /// <summary>
    /// Представляет запись потребления газа точки учета.
    /// </summary>
    public sealed class MeasurePointConsumptionRecordGas : MeasurePointConsumptionRecord
    {
        /// <inheritdoc />
        protected override DataRecordType RecordType => DataRecordType.GasConsumptionRecord;

        /// <summary>
        /// Инициализирует пустую запись за указанную дату/время.
        /// </summary>
        /// <param name="dateTime">Дата/время записи.</param>
        public MeasurePointConsumptionRecordGas(DateTime dateTime)
            : base(ResourceKind.Gas, dateTime)
        {
        }
    }
}
