namespace Rallatro.Data {
	/// <summary>
	/// Трубопровод узла учёта воды (подающий или обратный).
	/// </summary>
	public enum WaterPipe {
		/// <summary>
		/// Не задан.
		/// </summary>
		None = 0,

		/// <summary>
		/// Подающий трубопровод.
		/// </summary>
		Flow = 1,

		/// <summary>
		/// Обратный трубопровод.
		/// </summary>
		Return = 2,
	}
}
