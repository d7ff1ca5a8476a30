using System;
using Rallatro.Core;

namespace Rallatro.Data
{
    /// <summary>
    /// Представляет запись с последними интеграторами точки учета.
    /// </summary>
    public class MeasurePointLastTotalsRecord : DataRecord
    {
        /// <summary>
        /// Идентификатор точки учета.
        /// </summary>
        public int MeasurePointId { get; private set; }

        /// <summary>
        /// Флаги признаков недостоверности заполненных значений.
        /// </summary>
        public int BadValuesInt { get; internal set; }

        /// <summary>
        /// Флаги признаков рассчитанных заполненных значений.
        /// </summary>
        public int CalculatedValuesInt { get; internal set; }

        /// <summary>
        /// Наработка.
        /// </summary>
        public double? WorkTime
        {
            // This record exposes the water, gas and electricity parameters together, and all of
            // them are read-only. The per-resource totals records split these parameters by
            // resource and add setters.
            get
            {
                // This reads the NormalOperationDuration parameter, which the per-resource records
                // expose as NormalOperationDuration and through their obsolete WorkTime alias.
                return GetValue(DataParameter.NormalOperationDuration);
            }
        }

        /// <summary>
        /// Продолжительность остановки потока.
        /// </summary>
        public double? StopDuration
        {
            get
            {
                return GetValue(DataParameter.StopDuration);
            }
        }

        /// <summary>
        /// Продолжительность недобора расхода.
        /// </summary>
        public double? FlowUnderrunDuration
        {
            get
            {
                return GetValue(DataParameter.FlowUnderrunDuration);
            }
        }

        /// <summary>
        /// Продолжительность перебора расхода.
        /// </summary>
        public double? FlowOverrunDuration
        {
            get
            {
                return GetValue(DataParameter.FlowOverrunDuration);
            }
        }

        /// <summary>
        /// Продолжительность недостаточной разности температур.
        /// </summary>
        public double? TempDiffLowDuration
        {
            get
            {
                return GetValue(DataParameter.TempDiffLowDuration);
            }
        }

        /// <summary>
        /// Продолжительность отсутствия напряжения питания.
        /// </summary>
        public double? NoPowerDuration
        {
            get
            {
                return GetValue(DataParameter.NoPowerDuration);
            }
        }

        /// <summary>
        /// Продолжительность инцидентов первого порядка.
        /// </summary>
        public double? IncidentDuration
        {
            get
            {
                return GetValue(DataParameter.IncidentDuration);
            }
        }

        /// <summary>
        /// Продолжительность работы на насыщенном паре.
        /// </summary>
        public double? SaturatedSteamDuration
        {
            get
            {
                return GetValue(DataParameter.SaturatedSteamDuration);
            }
        }

        /// <summary>
        /// Масса входящая.
        /// </summary>
        public double? M_in
        {
            get
            {
                // The in, out and delta values are read as three separate parameters. M_delta is
                // not computed from M_in and M_out here.
                return GetValue(DataParameter.M_in);
            }
        }

        /// <summary>
        /// Масса исходящая.
        /// </summary>
        public double? M_out
        {
            get
            {
                return GetValue(DataParameter.M_out);
            }
        }

        /// <summary>
        /// Масса потребленная.
        /// </summary>
        public double? M_delta
        {
            get
            {
                return GetValue(DataParameter.M_delta);
            }
        }


        /// <summary>
        /// Объем входящий.
        /// </summary>
        public double? V_in
        {
            get
            {
                return GetValue(DataParameter.V_in);
            }
        }

        /// <summary>
        /// Объем исходящий.
        /// </summary>
        public double? V_out
        {
            get
            {
                return GetValue(DataParameter.V_out);
            }
        }

        /// <summary>
        /// Объем потребленный.
        /// </summary>
        public double? V_delta
        {
            get
            {
                return GetValue(DataParameter.V_delta);
            }
        }

        /// <summary>
        /// Тепловая энергия поступившая.
        /// </summary>
        public double? Q_in
        {
            get
            {
                return GetValue(DataParameter.Q_in);
            }
        }

        /// <summary>
        /// Тепловая энергия отведенная.
        /// </summary>
        public double? Q_out
        {
            get
            {
                return GetValue(DataParameter.Q_out);
            }
        }

        /// <summary>
        /// Тепловая энергия потребленная.
        /// </summary>
        public double? Q_delta
        {
            get
            {
                return GetValue(DataParameter.Q_delta);
            }
        }

        /// <summary>
        /// Фактический объем.
        /// </summary>
        public double? V
        {
            get
            {
                return GetValue(DataParameter.V);
            }
        }

        /// <summary>
        /// Объем, приведенный к стандартной температуре и плотности.
        /// </summary>
        public double? V_std
        {
            get
            {
                return GetValue(DataParameter.V_std);
            }
        }

        /// <summary>
        /// Масса.
        /// </summary>
        public double? M
        {
            get
            {
                return GetValue(DataParameter.M);
            }
        }

        #region Энергоресурс "Электроэнергия"

        /// <summary>
        /// Активная положительная энергия, тариф 1.
        /// </summary>
        public double? Ap1
        {
            get
            {
                // The tariff values Ap1 to Ap4 and the summary Ap are read independently. Ap is
                // its own parameter and is not summed from the tariffs.
                return GetValue(DataParameter.Ap1);
            }
        }

        /// <summary>
        /// Активная отрицательная энергия, тариф 1.
        /// </summary>
        public double? An1
        {
            get
            {
                return GetValue(DataParameter.An1);
            }
        }

        /// <summary>
        /// Реактивная положительная энергия генерации, тариф 1.
        /// </summary>
        public double? Rp1
        {
            get
            {
                return GetValue(DataParameter.Rp1);
            }
        }

        /// <summary>
        /// Реактивная отрицательная энергия потребления, тариф 1.
        /// </summary>
        public double? Rn1
        {
            get
            {
                return GetValue(DataParameter.Rn1);
            }
        }

        /// <summary>
        /// Активная положительная энергия, тариф 2.
        /// </summary>
        public double? Ap2
        {
            get
            {
                return GetValue(DataParameter.Ap2);
            }
        }

        /// <summary>
        /// Активная отрицательная энергия, тариф 2.
        /// </summary>
        public double? An2
        {
            get
            {
                return GetValue(DataParameter.An2);
            }
        }

        /// <summary>
        /// Реактивная положительная энергия генерации, тариф 2.
        /// </summary>
        public double? Rp2
        {
            get
            {
                return GetValue(DataParameter.Rp2);
            }
        }

        /// <summary>
        /// Реактивная отрицательная энергия потребления, тариф 2.
        /// </summary>
        public double? Rn2
        {
            get
            {
                return GetValue(DataParameter.Rn2);
            }
        }

        /// <summary>
        /// Активная положительная энергия, тариф 3.
        /// </summary>
        public double? Ap3
        {
            get
            {
                return GetValue(DataParameter.Ap3);
            }
        }

        /// <summary>
        /// Активная отрицательная энергия, тариф 3.
        /// </summary>
        public double? An3
        {
            get
            {
                return GetValue(DataParameter.An3);
            }
        }

        /// <summary>
        /// Реактивная положительная энергия генерации, тариф 3.
        /// </summary>
        public double? Rp3
        {
            get
            {
                return GetValue(DataParameter.Rp3);
            }
        }

        /// <summary>
        /// Реактивная отрицательная энергия потребления, тариф 3.
        /// </summary>
        public double? Rn3
        {
            get
            {
                return GetValue(DataParameter.Rn3);
            }
        }

        /// <summary>
        /// Активная положительная энергия, тариф 4.
        /// </summary>
        public double? Ap4
        {
            get
            {
                return GetValue(DataParameter.Ap4);
            }
        }

        /// <summary>
        /// Активная отрицательная энергия, тариф 4.
        /// </summary>
        public double? An4
        {
            get
            {
                return GetValue(DataParameter.An4);
            }
        }

        /// <summary>
        /// Реактивная положительная энергия генерации, тариф 4.
        /// </summary>
        public double? Rp4
        {
            get
            {
                return GetValue(DataParameter.Rp4);
            }
        }

        /// <summary>
        /// Реактивная отрицательная энергия потребления, тариф 4.
        /// </summary>
        public double? Rn4
        {
            get
            {
                return GetValue(DataParameter.Rn4);
            }
        }

        /// <summary>
        /// Активная положительная энергия, суммарный тариф.
        /// </summary>
        public double? Ap
        {
            get
            {
                return GetValue(DataParameter.Ap);
            }
        }

        /// <summary>
        /// Активная отрицательная энергия, суммарный тариф.
        /// </summary>
        public double? An
        {
            get
            {
                return GetValue(DataParameter.An);
            }
        }

        /// <summary>
        /// Реактивная положительная энергия генерации, суммарный тариф.
        /// </summary>
        public double? Rp
        {
            get
            {
                return GetValue(DataParameter.Rp);
            }
        }

        /// <summary>
        /// Реактивная отрицательная энергия потребления, суммарный тариф.
        /// </summary>
        public double? Rn
        {
            get
            {
                return GetValue(DataParameter.Rn);
            }
        }

        #endregion

        /// <summary>
        /// Only this assembly can create these records. The date must not be DateTime.MinValue. The
        /// measure point id must be positive, so 0 or a negative id throws ArgumentException. The
        /// date is checked first, so if both arguments are invalid the date error is reported.
        /// </summary>
        internal MeasurePointLastTotalsRecord(DateTime dateTime, int measurePointId)
        {
            if (dateTime == DateTime.MinValue)
            {
                throw DataThrowHelper.NewEmptyDateTimeException();
            }

            if (measurePointId <= 0)
            {
                throw new ArgumentException("Идентификатор точки учета задан неверно.", "measurePointId");
            }

            DateTime = dateTime;
            // MeasurePointId has a private setter, so this is the only place it is set and it
            // cannot change after construction.
            MeasurePointId = measurePointId;
        }

        /// <summary>
        /// Устанавливает значение параметра.
        /// </summary>
        /// <param name="paramName">Параметр</param>
        /// <param name="value">Значение с аттрибутами</param>
        public override void SetValueEx(DataParameter paramName, ValueAndAttributes value)
        {
            // This always throws, whatever the parameter or value. Code that fills records
            // generically through SetValueEx must not be given this type.
            throw new NotSupportedException("Установка значений в записи с последними интеграторами не поддерживается");
        }
    }
}
