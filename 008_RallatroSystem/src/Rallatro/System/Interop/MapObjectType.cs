namespace Rallatro.Interop
{
	/// <summary>
	/// Тип объекта карты.
	/// </summary>
	public enum MapObjectType
	{
		/// <summary>
		/// Линия.
		/// </summary>
		Line = 1,
		/// <summary>
		/// Квадрат,прямоугольник.
		/// </summary>
		Rectangle = 2,
		/// <summary>
		/// Круг, эллипс.
		/// </summary>
		Ellipse = 3,
		/// <summary>
		/// Полилиния.
		/// </summary>
		Polyline = 4,
		/// <summary>
		/// Метка.
		/// </summary>
		Label = 5,
		/// <summary>
		/// Изображение.
		/// </summary>
		Image = 6,
		/// <summary>
		/// Состояние.
		/// </summary>
		State = 7
	}
}
