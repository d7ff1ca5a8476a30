/*
 * Water totals record: it covers mass, volume and heat for inflow, outflow and consumption,
 * operating time, and several abnormal-condition durations, each a nullable accessor over the base
 * parameter store keyed by DataParameter. The constructor passes ResourceKind.Water to the base,
 * which rejects a DateTime.MinValue date, and then builds a WaterTotalValues view bound to this
 * record. The legacy flag properties cast the base masks to WaterRecordValues.
 */
using System;
using Rallatro.Core;

namespace Rallatro.Data
{
	/// <summary>
	/// Представляет запись об интеграторах и значениях точки учета по энергоресурсу "Вода".
	/// </summary>
	public sealed class MeasurePointTotalsRecordWater : MeasurePointTotalsRecord
	{
		/// <summary>
		/// Тип записи.
		/// </summary>
		protected override DataRecordType RecordType { get { return DataRecordType.WaterTotalsRecord; } }

		/// <summary>
		/// Интеграторы и значения по типам.
		/// </summary>
		public WaterTotalValues Values { get; private set; }

		/// <summary>
		/// Масса входящая.
		/// </summary>
		public double? M_in
		{
			get 
			{
				// Every accessor in this class touches only its own key. Nothing here computes the
				// delta values from in and out, so setting M_in and M_out leaves M_delta
				// unchanged.
				return GetValue(DataParameter.M_in);
			}
			set 
			{
				SetValue(DataParameter.M_in, value);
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
			set 
			{
				SetValue(DataParameter.M_out, value);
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
			set 
			{
				// M_delta is stored as its own parameter and must be set explicitly if the caller
				// needs it alongside M_in and M_out.
				SetValue(DataParameter.M_delta, value);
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
			set 
			{
				SetValue(DataParameter.V_in, value);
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
			set 
			{
				SetValue(DataParameter.V_out, value);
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
			set 
			{
				SetValue(DataParameter.V_delta, value);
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
			set 
			{
				// Heat values follow the same in, out and delta pattern as mass and volume, and
				// each of the three is written independently.
				SetValue(DataParameter.Q_in, value);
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
			set 
			{
				SetValue(DataParameter.Q_out, value);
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
			set 
			{
				SetValue(DataParameter.Q_delta, value);
			}
		}
		
		/// <summary>
		/// Наработка.
		/// </summary>
		[Obsolete("Используйте свойство NormalOperationDuration.")]
		public double? WorkTime
		{
			get
			{
				// The obsolete WorkTime alias reads and writes the same NormalOperationDuration
				// parameter, so the two properties can never disagree.
				return NormalOperationDuration;
			}
			set
			{
				this.NormalOperationDuration = value;
			}
		}

		/// <summary>
		/// Наработка.
		/// </summary>
		public double? NormalOperationDuration
		{
			get
			{
				return GetValue(DataParameter.NormalOperationDuration);
			}
			set
			{
				SetValue(DataParameter.NormalOperationDuration, value);
			}
		}
		

		/// <summary>
		/// Продолжительность остановки потока.
		/// </summary>
		public double? StopDuration
		{
			get
			{
				// The duration counters from here down are independent parameters. No accessor
				// sums them or checks them against NormalOperationDuration.
				return GetValue(DataParameter.StopDuration);
			}
			set
			{
				SetValue(DataParameter.StopDuration, value);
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
			set
			{
				SetValue(DataParameter.FlowUnderrunDuration, value);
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
			set
			{
				SetValue(DataParameter.FlowOverrunDuration, value);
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
			set
			{
				SetValue(DataParameter.TempDiffLowDuration, value);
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
			set
			{
				SetValue(DataParameter.NoPowerDuration, value);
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
			set
			{
				SetValue(DataParameter.IncidentDuration, value);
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
			set
			{
				SetValue(DataParameter.SaturatedSteamDuration, value);
			}
		}

        #region old

		[Obsolete("Вместо флагов недостоверных значений используйте методы GetValueEx/SetValueEx и аттрибут возвращаемого класса DataProperties.IsBad")]
        public WaterRecordValues BadValues
        {
            get
            {
                // The base integer mask is cast to WaterRecordValues as is, so its bits must
                // follow the enum's layout.
                return (WaterRecordValues)BadValuesInt;
            }
        }

		[Obsolete("Вместо флагов рассчитанных значений используйте методы GetValueEx/SetValueEx и аттрибут возвращаемого класса DataProperties.IsCalc")]
        public WaterRecordValues CalculatedValues
        {
            get
            {
                return (WaterRecordValues)CalculatedValuesInt;
            }
        }

		[Obsolete("Вместо флагов сброшенных интеграторовзначений используйте методы GetValueEx и аттрибут возвращаемого класса DataProperties.IsReset")]
        public WaterRecordValues ResettedValues
        {
            get
            {
                // A result of -1 (all stored values reset, record not empty) becomes a mask with
                // every WaterRecordValues bit set, including parameters that were never stored.
                // Any other result is the OR of the reset parameters' ids for WaterTotalsRecord.
                return (WaterRecordValues)ResettedValuesInt;
            }
        }

		[Obsolete("Вместо флагов интерполированных значений используйте методы GetValueEx и аттрибут возвращаемого класса DataProperties.IsInterpolated")]
        public WaterRecordValues InterpolatedValues
        {
            get
            {
                // InterpolatedValuesInt is inherited and cast without translation, like the other
                // legacy masks.
                return (WaterRecordValues)InterpolatedValuesInt;
            }
        }

        #endregion

		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="dateTime">Дата</param>
        public MeasurePointTotalsRecordWater(DateTime dateTime) :
            base(ResourceKind.Water, dateTime)
        {
            // Values is created only after the base constructor has validated and set ResourceKind
            // and DateTime. It receives this instance itself, and its private setter makes this
            // the only assignment, so every constructed record has a non-null Values.
            this.Values = new WaterTotalValues(this);
        }
    }
}
