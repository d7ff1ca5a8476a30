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
        /// Температура в подающем трубопроводе.
        /// </summary>
        public double? T_in
        {
            get => GetValue(DataParameter.T_in);
            set => SetValue(DataParameter.T_in, value);
        }

        /// <summary>
        /// Температура в обратном трубопроводе.
        /// </summary>
        public double? T_out
        {
            get => GetValue(DataParameter.T_out);
            set => SetValue(DataParameter.T_out, value);
        }

        /// <summary>
        /// Температура холодной воды.
        /// </summary>
        public double? T_cw
        {
            get => GetValue(DataParameter.T_cw);
            set => SetValue(DataParameter.T_cw, value);
        }

        /// <summary>
        /// Температура наружного воздуха.
        /// </summary>
        public double? T_outdoor
        {
            get => GetValue(DataParameter.T_outdoor);
            set => SetValue(DataParameter.T_outdoor, value);
        }

        /// <summary>
        /// Объем в подающем трубопроводе.
        /// </summary>
        public double? V_in
        {
            get => GetValue(DataParameter.V_in);
            set => SetValue(DataParameter.V_in, value);
        }

        /// <summary>
        /// Объем в обратном трубопроводе.
        /// </summary>
        public double? V_out
        {
            get => GetValue(DataParameter.V_out);
            set => SetValue(DataParameter.V_out, value);
        }

        /// <summary>
        /// Разность тепловой энергии подающего и обратного трубопроводов.
        /// </summary>
        public double? Q_delta
        {
            get => GetValue(DataParameter.Q_delta);
            set => SetValue(DataParameter.Q_delta, value);
        }

        /// <summary>
        /// Время наработки.
        /// </summary>
        public double? WorkTime
        {
            get => GetValue(DataParameter.NormalOperationDuration);
            set => SetValue(DataParameter.NormalOperationDuration, value);
        }

        /// <summary>
        /// Флаги недостоверных значений записи.
        /// </summary>
        public WaterRecordValues BadValues
        {
            get => (WaterRecordValues)BadValuesInt;
            set { foreach (var item in this) item.Value.IsBad = HasFlag(value, item.Key); }
        }

        /// <summary>
        /// Флаги рассчитанных значений записи.
        /// </summary>
        public WaterRecordValues CalculatedValues
        {
            get => (WaterRecordValues)CalculatedValuesInt;
            set { foreach (var item in this) item.Value.IsCalc = HasFlag(value, item.Key); }
        }

        private bool HasFlag(WaterRecordValues values, DataParameter param) => ((long)values & DataParameterDescriptor.Get(param).GetValueId(RecordType)) != 0;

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
