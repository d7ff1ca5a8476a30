namespace Rallatro.Interop
{
	/// <summary>
	/// Вид отрисовки объекта карты.
	/// </summary>
	public enum MapObjectAppearanceType
	{
		/// <summary>
		/// Вид отрсиовки по состоянию (active).
		/// </summary>
		Default = 0,
		/// <summary>
		/// Объект отрисовывается если сигнал установлен (high).
		/// </summary>
		SingalIsSet = 1,
		/// <summary>
		/// Объект отрисовывается если сигнал сброшен (low).
		/// </summary>
		SignalIsUnset = 2
	}
}
