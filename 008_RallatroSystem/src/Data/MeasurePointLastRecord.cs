/*
 * Provides a read-only record of a measurement point's latest values, and a holder that pairs
 * arrays of such records with totals records. MeasurePointLastConsumptionRecord is a DataRecord
 * whose properties each read one DataParameter through GetValue and have no setters. It overrides
 * SetValueEx to throw, so values cannot be written through that method. Its internal constructor
 * validates the timestamp and point id. MeasurePointLastDataList keeps the consumption and totals
 * arrays handed to it.
 */
using System;

using Rallatro.Core;

namespace Rallatro.Data
{
    /// <summary>
    /// Представляет часть записи измерительного профиля, которая содержит последние потребления.
    /// </summary>
    public class MeasurePointLastConsumptionRecord : DataRecord
    {
        /// <summary>
        /// Возвращает идентификатор точки измерения.
        /// </summary>
        public int MeasurePointId { get; private set; }

        /// <summary>
        /// DataType and ResourceKind are stored exactly as the constructor receives them, without
        /// validation, and only this class can change them afterwards.
        /// </summary>
        public DeviceDataType DataType { get; private set; }

        public ResourceKind ResourceKind { get; private set; }

        /// <summary>
        /// BadValuesInt and CalculatedValuesInt can be read by any caller but set only inside this
        /// assembly; this class itself neither reads nor writes them.
        /// </summary>
        public long BadValuesInt { get; internal set; }

        public long CalculatedValuesInt { get; internal set; }

        #region Последнее ТС

        /// <summary>
        /// Each getter in this region and the regions below returns what GetValue yields for the
        /// DataParameter of the same name, null included; none of them computes a value.
        /// </summary>
        public double? T_in { get { return GetValue(DataParameter.T_in); } }

        public double? T_out { get { return GetValue(DataParameter.T_out); } }

        /// <summary>
        /// T_delta is read as a parameter of its own, not derived here from T_in and T_out. The
        /// same holds for P_delta, M_delta, V_delta and Q_delta in the following regions.
        /// </summary>
        public double? T_delta { get { return GetValue(DataParameter.T_delta); } }

        public double? T_cw { get { return GetValue(DataParameter.T_cw); } }

        public double? T_outdoor { get { return GetValue(DataParameter.T_outdoor); } }

        public double? T_indoor { get { return GetValue(DataParameter.T_indoor); } }

        #endregion

        #region Последнее ТС2

        /// <summary>
        /// The pressure values follow the same in, out and delta pattern as the temperatures above.
        /// </summary>
        public double? P_in { get { return GetValue(DataParameter.P_in); } }

        public double? P_out { get { return GetValue(DataParameter.P_out); } }

        public double? P_delta { get { return GetValue(DataParameter.P_delta); } }

        #endregion

        #region Последнее ТС3

        /// <summary>
        /// The mass values use the same in, out and delta pattern, each a separate parameter.
        /// </summary>
        public double? M_in { get { return GetValue(DataParameter.M_in); } }

        public double? M_out { get { return GetValue(DataParameter.M_out); } }

        public double? M_delta { get { return GetValue(DataParameter.M_delta); } }

        #endregion

        #region Последнее ТСВ

        /// <summary>
        /// The volume values use the same in, out and delta pattern.
        /// </summary>
        public double? V_in { get { return GetValue(DataParameter.V_in); } }

        public double? V_out { get { return GetValue(DataParameter.V_out); } }

        public double? V_delta { get { return GetValue(DataParameter.V_delta); } }

        #endregion

        #region Последнее количество теплоты

        /// <summary>
        /// The heat-quantity values Q_in, Q_out and Q_delta are unrelated to the electrical Q
        /// property further down, which reads DataParameter.Q.
        /// </summary>
        public double? Q_in { get { return GetValue(DataParameter.Q_in); } }

        public double? Q_out { get { return GetValue(DataParameter.Q_out); } }

        public double? Q_delta { get { return GetValue(DataParameter.Q_delta); } }

        #endregion

        #region Прочее последние значения

        /// <summary>
        /// T_control, T_base and ValvePercent each read their own parameter, with no link to the
        /// other regions.
        /// </summary>
        public double? T_control { get { return GetValue(DataParameter.T_control); } }

        public double? T_base { get { return GetValue(DataParameter.T_base); } }

        public double? ValvePercent { get { return GetValue(DataParameter.ValvePercent); } }

        #endregion

        #region Последнее ТСГВ

        /// <summary>
        /// Температура по ГВ.
        /// </summary>
        public double? T { get { return GetValue(DataParameter.T); } }

        /// <summary>
        /// Давление по ГВ.
        /// </summary>
        public double? P { get { return GetValue(DataParameter.P); } }

        /// <summary>
        /// Объем по ГВ.
        /// </summary>
        public double? V { get { return GetValue(DataParameter.V); } }

        /// <summary>
        /// Приведенный объем ГВ.
        /// </summary>
        public double? V_std { get { return GetValue(DataParameter.V_std); } }

        /// <summary>
        /// Масса по ГВ.
        /// </summary>
        public double? M { get { return GetValue(DataParameter.M); } }

        /// <summary>
        /// CorrectionCoeff is read like the other values in this region and is not applied to V or
        /// V_std here.
        /// </summary>
        public double? CorrectionCoeff { get { return GetValue(DataParameter.CorrectionCoeff); } }

        #endregion

        #region Накопленная электрическая энергия, кВт*ч

        /// <summary>
        /// The accumulators come in four numbered sets of Ap, An, Rp and Rn plus an unnumbered set.
        /// Each is a separate parameter, and the unnumbered values are not summed from the numbered
        /// ones here.
        /// </summary>
        public double? Ap1 { get { return GetValue(DataParameter.Ap1); } }

        public double? An1 { get { return GetValue(DataParameter.An1); } }

        public double? Rp1 { get { return GetValue(DataParameter.Rp1); } }

        public double? Rn1 { get { return GetValue(DataParameter.Rn1); } }

        public double? Ap2 { get { return GetValue(DataParameter.Ap2); } }

        public double? An2 { get { return GetValue(DataParameter.An2); } }

        public double? Rp2 { get { return GetValue(DataParameter.Rp2); } }

        public double? Rn2 { get { return GetValue(DataParameter.Rn2); } }

        public double? Ap3 { get { return GetValue(DataParameter.Ap3); } }

        public double? An3 { get { return GetValue(DataParameter.An3); } }

        public double? Rp3 { get { return GetValue(DataParameter.Rp3); } }

        public double? Rn3 { get { return GetValue(DataParameter.Rn3); } }

        public double? Ap4 { get { return GetValue(DataParameter.Ap4); } }

        public double? An4 { get { return GetValue(DataParameter.An4); } }

        public double? Rp4 { get { return GetValue(DataParameter.Rp4); } }

        public double? Rn4 { get { return GetValue(DataParameter.Rn4); } }

        public double? Ap { get { return GetValue(DataParameter.Ap); } }

        public double? An { get { return GetValue(DataParameter.An); } }

        public double? Rp { get { return GetValue(DataParameter.Rp); } }

        public double? Rn { get { return GetValue(DataParameter.Rn); } }

        #endregion

        #region Мгновенные значения для электрических приборов

        /// <summary>
        /// These read DataParameter.Pp, Pn, Qp and Qn. Those are different parameters from the
        /// PowerProfile_ ones behind the same-named properties of MeasurePointElectricPowerRecord.
        /// </summary>
        public double? Pp { get { return GetValue(DataParameter.Pp); } }

        public double? Pn { get { return GetValue(DataParameter.Pn); } }

        public double? Qp { get { return GetValue(DataParameter.Qp); } }

        public double? Qn { get { return GetValue(DataParameter.Qn); } }

        public double? S { get { return GetValue(DataParameter.S); } }

        public double? SA { get { return GetValue(DataParameter.SA); } }

        public double? SB { get { return GetValue(DataParameter.SB); } }

        public double? SC { get { return GetValue(DataParameter.SC); } }

        public double? PA { get { return GetValue(DataParameter.PA); } }

        public double? PB { get { return GetValue(DataParameter.PB); } }

        public double? PC { get { return GetValue(DataParameter.PC); } }

        public double? Q { get { return GetValue(DataParameter.Q); } }

        public double? QA { get { return GetValue(DataParameter.QA); } }

        public double? QB { get { return GetValue(DataParameter.QB); } }

        public double? QC { get { return GetValue(DataParameter.QC); } }

        public double? U { get { return GetValue(DataParameter.U); } }

        public double? UA { get { return GetValue(DataParameter.UA); } }

        public double? UB { get { return GetValue(DataParameter.UB); } }

        public double? UC { get { return GetValue(DataParameter.UC); } }

        public double? I { get { return GetValue(DataParameter.I); } }

        public double? IA { get { return GetValue(DataParameter.IA); } }

        public double? IB { get { return GetValue(DataParameter.IB); } }

        public double? IC { get { return GetValue(DataParameter.IC); } }

        /// <summary>
        /// The angle and cosine values are separate parameters; CosPhi is not computed from the Phi
        /// values here.
        /// </summary>
        public double? PhiUAB { get { return GetValue(DataParameter.PhiUAB); } }

        public double? PhiUAC { get { return GetValue(DataParameter.PhiUAC); } }

        public double? PhiUBC { get { return GetValue(DataParameter.PhiUBC); } }

        public double? PhiUIA { get { return GetValue(DataParameter.PhiUIA); } }

        public double? PhiUIB { get { return GetValue(DataParameter.PhiUIB); } }

        public double? PhiUIC { get { return GetValue(DataParameter.PhiUIC); } }

        public double? CosPhi { get { return GetValue(DataParameter.CosPhi); } }

        public double? CosPhiA { get { return GetValue(DataParameter.CosPhiA); } }

        public double? CosPhiB { get { return GetValue(DataParameter.CosPhiB); } }

        public double? CosPhiC { get { return GetValue(DataParameter.CosPhiC); } }

        public double? Frequency { get { return GetValue(DataParameter.Frequency); } }

        #endregion

        #region Системный параметр

        /// <summary>
        /// T_internal is read like any other parameter, through GetValue.
        /// </summary>
        public double? T_internal { get { return GetValue(DataParameter.T_internal); } }

        #endregion

        /// <summary>
        /// Rejects DateTime.MinValue with the exception from DataThrowHelper, and any
        /// measurePointId of zero or less with ArgumentException; for example, 0 throws while 1 is
        /// accepted. Both checks run before any assignment.
        /// </summary>
        internal MeasurePointLastConsumptionRecord(DateTime dateTime, int measurePointId, DeviceDataType dataType, ResourceKind resourceKind)
        {
            if (dateTime == DateTime.MinValue)
                throw DataThrowHelper.NewEmptyDateTimeException();

            if (measurePointId <= 0)
                throw new ArgumentException("Идентификатор точки учета задан неверно.", nameof(measurePointId));

            this.DateTime = dateTime;
            this.MeasurePointId = measurePointId;
            this.DataType = dataType;
            this.ResourceKind = resourceKind;
        }

        public override void SetValueEx(DataParameter paramName, ValueAndAttributes value)
        {
            // Throws for every parameter and value, so this record cannot be changed through
            // SetValueEx.
            throw new NotSupportedException("Установка значений в записи с последним потреблением не поддерживается");
        }
    }

    /// <summary>
    /// Коллекция последних записей потреблений и итогов по всем точкам учета.
    /// </summary>
    public class MeasurePointLastDataList
    {
        /// <summary>
        /// Consumption and Totals refer to the arrays passed to the constructor, not copies, so
        /// later changes to those arrays' elements show through here.
        /// </summary>
        public MeasurePointLastConsumptionRecord[] Consumption { get; private set; }

        public MeasurePointLastTotalsRecord[] Totals { get; private set; }

        /// <summary>
        /// Neither array is checked for null, so either property can be null if the caller passes
        /// null.
        /// </summary>
        internal MeasurePointLastDataList(MeasurePointLastConsumptionRecord[] consumption, MeasurePointLastTotalsRecord[] totals)
        {
            this.Consumption = consumption;
            this.Totals = totals;
        }
    }
}
