using System;
using Rallatro.Core;

namespace Rallatro.Data
{
	/// <summary>
	/// Представляет запись об интеграторах точки учета по энергоресурсу "Электроэнергия".
	/// </summary>
	public sealed class MeasurePointTotalsRecordElectricity : MeasurePointTotalsRecord
	{
		/// <summary>
		/// Тип записи.
		/// </summary>
		protected override DataRecordType RecordType { get { return DataRecordType.ElectricTotalsRecord; } }

		/// <summary>
		/// Активная положительная энергия, тариф 1.
		/// </summary>
		public double? Ap1
		{
			// The tariff values and the summary value are stored as independent parameters.
			// Setting Ap1 to Ap4 does not update Ap.
			get 
			{
    				return GetValue(DataParameter.Ap1);
			}
			set 
			{
                            SetValue(DataParameter.Ap1, value);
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
			set 
			{
                            SetValue(DataParameter.An1, value);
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
			set 
			{
                            SetValue(DataParameter.Rp1, value);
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
			set 
			{
                            SetValue(DataParameter.Rn1, value);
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
			set 
			{
                            SetValue(DataParameter.Ap2, value);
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
			set 
			{
                            SetValue(DataParameter.An2, value);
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
			set 
			{
                            SetValue(DataParameter.Rp2, value);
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
			set 
			{
                            SetValue(DataParameter.Rn2, value);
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
			set 
			{
                            SetValue(DataParameter.Ap3, value);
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
			set 
			{
                            SetValue(DataParameter.An3, value);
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
			set 
			{
                            SetValue(DataParameter.Rp3, value);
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
			set 
			{
                            SetValue(DataParameter.Rn3, value);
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
			set 
			{
                            SetValue(DataParameter.Ap4, value);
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
			set 
			{
                            SetValue(DataParameter.An4, value);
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
			set 
			{
                            SetValue(DataParameter.Rp4, value);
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
			set 
			{
                            SetValue(DataParameter.Rn4, value);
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
			set 
			{
                            SetValue(DataParameter.Ap, value);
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
			set 
			{
                            SetValue(DataParameter.An, value);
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
			set 
			{
                            SetValue(DataParameter.Rp, value);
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
			set 
			{
                            SetValue(DataParameter.Rn, value);
			}
		}
		
		/// <summary>
		/// Наработка.
		/// </summary>
		public double? NormalOperationDuration
		{
			get
			{
				// For electricity, run time is exposed only as NormalOperationDuration. There is
				// no WorkTime alias here, unlike the gas and water records.
				return GetValue(DataParameter.NormalOperationDuration);
			}
			set
			{
				SetValue(DataParameter.NormalOperationDuration, value);
			}
		}
		
        #region old

		[Obsolete("Вместо флагов недостоверных значений используйте методы GetValueEx/SetValueEx и аттрибут возвращаемого класса DataProperties.IsBad")]
        public ElectricRecordValues BadValues
        {
            get
            {
                // The integer flags are read in the ElectricRecordValues layout, which belongs to
                // ElectricTotalsRecord. The same integer read through a gas or water record names
                // different parameters.
                return (ElectricRecordValues)BadValuesInt;
            }
        }

		[Obsolete("Вместо флагов рассчитанных значений используйте методы GetValueEx/SetValueEx и аттрибут возвращаемого класса DataProperties.IsCalc")]
        public ElectricRecordValues CalculatedValues
        {
            get
            {
                return (ElectricRecordValues)CalculatedValuesInt;
            }
        }

		[Obsolete("Вместо флагов сброшенных интеграторовзначений используйте методы GetValueEx и аттрибут возвращаемого класса DataProperties.IsReset")]
        public ElectricRecordValues ResettedValues
        {
            get
            {
                // ResettedValuesInt is a long. When every stored value is reset it equals -1, so
                // every ElectricRecordValues flag reads as set.
                return (ElectricRecordValues)ResettedValuesInt;
            }
        }

		[Obsolete("Вместо флагов интерполированных значений используйте методы GetValueEx и аттрибут возвращаемого класса DataProperties.IsInterpolated")]
        public ElectricRecordValues InterpolatedValues
        {
            get
            {
                return (ElectricRecordValues)InterpolatedValuesInt;
            }
        }

        #endregion

		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="dateTime">Дата</param>
		public MeasurePointTotalsRecordElectricity(DateTime dateTime) :
            base(ResourceKind.Electricity, dateTime)
        {
        }
	}
}
