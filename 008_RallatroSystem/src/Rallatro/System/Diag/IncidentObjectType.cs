namespace Rallatro.Diag
{
	/// <summary>
	/// Тип объекта нарушения.
	/// </summary>
	public enum IncidentObjectType
	{
		/// <summary>
		/// Объект учета.
		/// </summary>
		Node = 0,
		/// <summary>
		/// Точка учета.
		/// </summary>
		MeasurePoint = 1
	}
}
