/*
 * Gas totals record: it exposes nullable accessors for actual volume, standard volume, mass and
 * operating time, and each accessor reads and writes the base record's parameter store under its
 * DataParameter key. The constructor fixes the resource kind to Gas, so the base constructor's
 * date check still applies and a DateTime.MinValue date throws. The legacy flag properties
 * reinterpret the base integer masks as GasRecordValues.
 */
using System;
using Rallatro.Core;

namespace Rallatro.Data
{
	/// <summary>
	/// Представляет запись об интеграторах и значениях точки учета по энергоресурсу "Газ".
	/// </summary>
	public sealed class MeasurePointTotalsRecordGas : MeasurePointTotalsRecord
	{
		/// <summary>
		/// Тип записи.
		/// </summary>
		protected override DataRecordType RecordType { get { return DataRecordType.GasTotalsRecord; } }

		/// <summary>
		/// Фактический объем.
		/// </summary>
		public double? V
		{
			get 
			{
				return GetValue(DataParameter.V);
			}
			set 
			{
				SetValue(DataParameter.V, value);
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
			set 
			{
				SetValue(DataParameter.V_std, value);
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
			set 
			{
				SetValue(DataParameter.M, value);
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
				// WorkTime forwards to NormalOperationDuration, so both names share the single
				// DataParameter.NormalOperationDuration slot and a value set through one is read
				// back through the other.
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
		
        #region old

		[Obsolete("Вместо флагов недостоверных значений используйте методы GetValueEx/SetValueEx и аттрибут возвращаемого класса DataProperties.IsBad")]
        public GasRecordValues BadValues
        {
            get
            {
                // The integer mask is cast to GasRecordValues with no mapping, so bit positions in
                // BadValuesInt must line up with the enum's members.
                return (GasRecordValues)BadValuesInt;
            }
        }

		[Obsolete("Вместо флагов рассчитанных значений используйте методы GetValueEx/SetValueEx и аттрибут возвращаемого класса DataProperties.IsCalc")]
        public GasRecordValues CalculatedValues
        {
            get
            {
                return (GasRecordValues)CalculatedValuesInt;
            }
        }

		[Obsolete("Вместо флагов сброшенных интеграторовзначений используйте методы GetValueEx и аттрибут возвращаемого класса DataProperties.IsReset")]
        public GasRecordValues ResettedValues
        {
            get
            {
                // ResettedValuesInt returns -1 when the record holds at least one value and every
                // value is marked reset; cast here, -1 sets every bit of the enum. Otherwise it
                // ORs each reset parameter's value id for RecordType GasTotalsRecord, and an empty
                // record gives 0.
                return (GasRecordValues)ResettedValuesInt;
            }
        }

		[Obsolete("Вместо флагов интерполированных значений используйте методы GetValueEx и аттрибут возвращаемого класса DataProperties.IsInterpolated")]
        public GasRecordValues InterpolatedValues
        {
            get
            {
                // InterpolatedValuesInt comes from the base type and is cast bit for bit, the same
                // way as the other legacy masks.
                return (GasRecordValues)InterpolatedValuesInt;
            }
        }

        #endregion

		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="dateTime">Дата</param>
		public MeasurePointTotalsRecordGas(DateTime dateTime) :
            base(ResourceKind.Gas, dateTime)
        {
        }
	}
}
