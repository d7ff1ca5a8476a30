using System;

namespace Rallatro.Diag
{
	/// <summary>
	/// Дополнительная информация о нарушении.
	/// </summary>
	[Flags]
	public enum IncidentInfoFlags
	{
		/// <summary>
		/// Нет дополнительной информации.
		/// </summary>
		None = 0,
		/// <summary>
		/// Загружать информацию из журнала.
		/// </summary>
		Log = 0x00000001
	}
}
