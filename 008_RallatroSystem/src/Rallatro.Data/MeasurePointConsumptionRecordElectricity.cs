using System;
using Rallatro.Core;

namespace Rallatro.Data
{
    /// <summary>
    /// Представляет запись потребления электроэнергии точки учета.
    /// </summary>
    public sealed class MeasurePointConsumptionRecordElectricity : MeasurePointConsumptionRecord
    {
        /// <inheritdoc />
        protected override DataRecordType RecordType => DataRecordType.ElectricConsumptionRecord;

        /// <summary>
        /// Инициализирует пустую запись за указанную дату/время.
        /// </summary>
        /// <param name="dateTime">Дата/время записи.</param>
        public MeasurePointConsumptionRecordElectricity(DateTime dateTime)
            : base(ResourceKind.Electricity, dateTime)
        {
        }
    }
}
