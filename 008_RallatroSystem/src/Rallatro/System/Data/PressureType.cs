using System.ComponentModel;

namespace Rallatro.Data
{
	/// <summary>
	/// Тип измерения давления.
	/// </summary>
	public enum PressureType
	{
		/// <summary>
		/// Не определен.
		/// </summary>
		[Description("неизвестен")]
		None = 0,
		/// <summary>
		/// Избыточное.
		/// </summary>
		[Description("избыточное")]
		Gauge = 1,
		/// <summary>
		/// Абсолютное.
		/// </summary>
		[Description("абсолютное")]
		Absolute = 2
	}
}
