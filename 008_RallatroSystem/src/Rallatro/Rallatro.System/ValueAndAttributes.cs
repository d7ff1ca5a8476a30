namespace Rallatro.Data
{
	/// <summary>
	/// Представляет данные параметра энергопотребления вместе со статусами.
	/// </summary>
	public class ValueAndAttributes : IDataProperties
	{
		/// <summary>
		/// Признак, указывающий качество параметров.
		/// </summary>
		public bool IsBad
		{
			get;
			set;
		}

		/// <summary>
		/// Признак, указывающий, что данные получены расчетным путем.
		/// </summary>
		public bool IsCalc
		{
			get;
			internal set;
		}

		/// <summary>
		/// Признак, указывающий качество параметров.
		/// </summary>
		public bool IsGood
		{
			// Always the negation of IsBad; set IsBad to change it.
			get
			{
				return !IsBad;
			}
		}

		/// <summary>
		/// Признак, указывающий, что данные получены методом интерполяции.
		/// </summary>
		public bool IsInterpolated
		{
			get;
			internal set;
		}

		/// <summary>
		/// Признак, указывающий, что данные получены как разница по отношению к ранее переданным показаниям.
		/// </summary>
		public bool IsReset
		{
			get;
			internal set;
		}

		/// <summary>
		/// Значение параметра.
		/// </summary>
		public double Value
		{
			get;
			set;
		}

		/// <summary>
		/// Создает экземпляр класса <see cref="ValueAndAttributes"/>.
		/// </summary>
		/// <param name="value">Значения параметра.</param>
		/// <param name="isBad">Качество параметра (true – недостоверный, false – достоверный).</param>
		public ValueAndAttributes( double value, bool isBad = false )
		{
			// IsCalc, IsInterpolated and IsReset start false and can only be set inside this
			// assembly.
			Value = value;
			IsBad = isBad;
		}

		/// <summary>
		/// Возвращает строковое представление значения параметра.
		/// </summary>
		public override string ToString()
		{
			// Formats with the current culture. Bad values get the " [B]" suffix, as in "12.5
			// [B]".
			string str = Value.ToString();
			if( IsBad )
			{
				str += " [B]";
			}
			return str;
		}
	}
}
