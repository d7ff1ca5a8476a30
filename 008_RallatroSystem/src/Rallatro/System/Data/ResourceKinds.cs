namespace Rallatro.Data
{
	/// <summary>
	/// Вид ресурса.
	/// </summary>
	public enum ResourceKind
	{
		/// <summary>
		/// Вода.
		/// </summary>
		Water = 0,
		/// <summary>
		/// Э/энергия.
		/// </summary>
		Electricity = 1,
		/// <summary>
		/// Газ.
		/// </summary>
		Gas = 2
	}
}
