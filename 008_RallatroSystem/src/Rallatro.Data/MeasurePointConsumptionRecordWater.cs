using System;
using Rallatro.Core;

namespace Rallatro.Data
{
    /// <summary>
    /// Представляет запись потребления воды и тепла точки учета.
    /// </summary>
    public sealed class MeasurePointConsumptionRecordWater : MeasurePointConsumptionRecord
    {
        /// <inheritdoc />
        protected override DataRecordType RecordType => DataRecordType.WaterConsumptionRecord;

        /// <summary>
        /// Возвращает значения записи вместе с их признаками.
        /// </summary>
        public WaterConsumptionValues Values { get; }

        /// <summary>
        /// Масса в подающем трубопроводе.
        /// </summary>
        public double? M_in
        {
            get => GetValue(DataParameter.M_in);
            set => SetValue(DataParameter.M_in, value);
        }

        /// <summary>
        /// Масса в обратном трубопроводе.
        /// </summary>
        public double? M_out
        {
            get => GetValue(DataParameter.M_out);
            set => SetValue(DataParameter.M_out, value);
        }

        /// <summary>
        /// Давление в подающем трубопроводе.
        /// </summary>
        public double? P_in
        {
            get => GetValue(DataParameter.P_in);
            set => SetValue(DataParameter.P_in, value);
        }

        /// <summary>
        /// Давление в обратном трубопроводе.
        /// </summary>
        public double? P_out
        {
            get => GetValue(DataParameter.P_out);
            set => SetValue(DataParameter.P_out, value);
        }

        /// <summary>
        /// Тепловая энергия в подающем трубопроводе.
        /// </summary>
        public double? Q_in
        {
            get => GetValue(DataParameter.Q_in);
            set => SetValue(DataParameter.Q_in, value);
        }

        /// <summary>
        /// Тепловая энергия в обратном трубопроводе.
        /// </summary>
        public double? Q_out
        {
            get => GetValue(DataParameter.Q_out);
            set => SetValue(DataParameter.Q_out, value);
        }

        /// <summary>
        /// Инициализирует пустую запись за указанную дату/время.
        /// </summary>
        /// <param name="dateTime">Дата/время записи.</param>
        public MeasurePointConsumptionRecordWater(DateTime dateTime)
            : base(ResourceKind.Water, dateTime)
        {
            Values = new WaterConsumptionValues(this);
        }
    }
}
