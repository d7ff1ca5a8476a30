using System.ComponentModel;

namespace Rallatro.Diag
{
	/// <summary>
	/// Важность нарушения.
	/// </summary>
	public enum IncidentImportance
	{
		/// <summary>
		/// Важность не определена.
		/// </summary>
		[Description("Важность не определена")]
		None = 0,
		/// <summary>
		/// Информационное нарушение.
		/// </summary>
		[Description("Информация")]
		Information = 1,
		/// <summary>
		/// Предупреждение.
		/// </summary>
		[Description("Предупреждение")]
		Warning = 2,
		/// <summary>
		/// Критическое нарушение.
		/// </summary>
		[Description("Критическая")]
		Critical = 4
	}
}
