using System.ComponentModel;

namespace Rallatro.Activation
{
	/// <summary>
    /// Типы лицензии
    /// </summary>
	public enum RallatroLicenseType : byte
	{
		/// <summary>
		/// Отсутствует
		/// </summary>
		[DescriptionAttribute("Отсутствует")]
		None = 0,
		
		/// <summary>
		/// Персональная
		/// </summary>
		[DescriptionAttribute("Персональная")]
		Personal = 1,
		
		/// <summary>
		/// Коммерческая
		/// </summary>
		[DescriptionAttribute("Коммерческая")]
		Commercial = 2
	}
}
