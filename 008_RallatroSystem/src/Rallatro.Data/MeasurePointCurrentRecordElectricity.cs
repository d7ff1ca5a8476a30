using System;
using Rallatro.Core;

namespace Rallatro.Data
{
    /// <summary>
    /// Представляет запись текущих (мгновенных) значений электроэнергии точки учета.
    /// </summary>
    public sealed class MeasurePointCurrentRecordElectricity : MeasurePointConsumptionRecord
    {
        /// <inheritdoc />
        protected override DataRecordType RecordType => DataRecordType.ElectricCurrentsRecord;

        /// <summary>
        /// Ток.
        /// </summary>
        public double? I
        {
            get => GetValue(DataParameter.I);
            set => SetValue(DataParameter.I, value);
        }

        /// <summary>
        /// Ток, фаза A.
        /// </summary>
        public double? IA
        {
            get => GetValue(DataParameter.IA);
            set => SetValue(DataParameter.IA, value);
        }

        /// <summary>
        /// Ток, фаза B.
        /// </summary>
        public double? IB
        {
            get => GetValue(DataParameter.IB);
            set => SetValue(DataParameter.IB, value);
        }

        /// <summary>
        /// Ток, фаза C.
        /// </summary>
        public double? IC
        {
            get => GetValue(DataParameter.IC);
            set => SetValue(DataParameter.IC, value);
        }

        /// <summary>
        /// Напряжение.
        /// </summary>
        public double? U
        {
            get => GetValue(DataParameter.U);
            set => SetValue(DataParameter.U, value);
        }

        /// <summary>
        /// Напряжение, фаза A.
        /// </summary>
        public double? UA
        {
            get => GetValue(DataParameter.UA);
            set => SetValue(DataParameter.UA, value);
        }

        /// <summary>
        /// Напряжение, фаза B.
        /// </summary>
        public double? UB
        {
            get => GetValue(DataParameter.UB);
            set => SetValue(DataParameter.UB, value);
        }

        /// <summary>
        /// Напряжение, фаза C.
        /// </summary>
        public double? UC
        {
            get => GetValue(DataParameter.UC);
            set => SetValue(DataParameter.UC, value);
        }

        /// <summary>
        /// Активная мощность.
        /// </summary>
        public double? P
        {
            get => GetValue(DataParameter.P);
            set => SetValue(DataParameter.P, value);
        }

        /// <summary>
        /// Активная мощность, фаза A.
        /// </summary>
        public double? PA
        {
            get => GetValue(DataParameter.PA);
            set => SetValue(DataParameter.PA, value);
        }

        /// <summary>
        /// Активная мощность, фаза B.
        /// </summary>
        public double? PB
        {
            get => GetValue(DataParameter.PB);
            set => SetValue(DataParameter.PB, value);
        }

        /// <summary>
        /// Активная мощность, фаза C.
        /// </summary>
        public double? PC
        {
            get => GetValue(DataParameter.PC);
            set => SetValue(DataParameter.PC, value);
        }

        /// <summary>
        /// Реактивная мощность.
        /// </summary>
        public double? Q
        {
            get => GetValue(DataParameter.Q);
            set => SetValue(DataParameter.Q, value);
        }

        /// <summary>
        /// Реактивная мощность, фаза A.
        /// </summary>
        public double? QA
        {
            get => GetValue(DataParameter.QA);
            set => SetValue(DataParameter.QA, value);
        }

        /// <summary>
        /// Реактивная мощность, фаза B.
        /// </summary>
        public double? QB
        {
            get => GetValue(DataParameter.QB);
            set => SetValue(DataParameter.QB, value);
        }

        /// <summary>
        /// Реактивная мощность, фаза C.
        /// </summary>
        public double? QC
        {
            get => GetValue(DataParameter.QC);
            set => SetValue(DataParameter.QC, value);
        }

        /// <summary>
        /// Полная мощность.
        /// </summary>
        public double? S
        {
            get => GetValue(DataParameter.S);
            set => SetValue(DataParameter.S, value);
        }

        /// <summary>
        /// Полная мощность, фаза A.
        /// </summary>
        public double? SA
        {
            get => GetValue(DataParameter.SA);
            set => SetValue(DataParameter.SA, value);
        }

        /// <summary>
        /// Полная мощность, фаза B.
        /// </summary>
        public double? SB
        {
            get => GetValue(DataParameter.SB);
            set => SetValue(DataParameter.SB, value);
        }

        /// <summary>
        /// Полная мощность, фаза C.
        /// </summary>
        public double? SC
        {
            get => GetValue(DataParameter.SC);
            set => SetValue(DataParameter.SC, value);
        }

        /// <summary>
        /// Активная мощность прямого направления.
        /// </summary>
        public double? Pp
        {
            get => GetValue(DataParameter.Pp);
            set => SetValue(DataParameter.Pp, value);
        }

        /// <summary>
        /// Активная мощность обратного направления.
        /// </summary>
        public double? Pn
        {
            get => GetValue(DataParameter.Pn);
            set => SetValue(DataParameter.Pn, value);
        }

        /// <summary>
        /// Реактивная мощность прямого направления.
        /// </summary>
        public double? Qp
        {
            get => GetValue(DataParameter.Qp);
            set => SetValue(DataParameter.Qp, value);
        }

        /// <summary>
        /// Реактивная мощность обратного направления.
        /// </summary>
        public double? Qn
        {
            get => GetValue(DataParameter.Qn);
            set => SetValue(DataParameter.Qn, value);
        }

        /// <summary>
        /// Инициализирует пустую запись за указанную дату/время.
        /// </summary>
        /// <param name="dateTime">Дата/время записи.</param>
        public MeasurePointCurrentRecordElectricity(DateTime dateTime)
            : base(ResourceKind.Electricity, dateTime)
        {
        }
    }
}
