using Rallatro.Data;
using Rallatro.Models;

namespace Rallatro.Interop
{
	/// <summary>
	/// Регистры таблицы в разрезе категории параметра.
	/// </summary>
	public class CellParameterCategory
	{
		/// <summary>
		/// Категория параметра.
		/// </summary>
		public DataParameterCategory Category { get; set; }
		/// <summary>
		/// Регистры.
		/// </summary>
		public Cell[] Cells { get; set; }
	}
}
