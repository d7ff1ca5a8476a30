namespace Rallatro.Interop
{
	/// <summary>
	/// Действия, связанные с редактированием энтитии.
	/// </summary>
	public enum EditAction
	{
		/// <summary>
		/// Создает новый объект.
		/// </summary>
		CreateNew = 0,
		/// <summary>
		/// Обновляет существующий объект.
		/// </summary>
		UpdateExisting = 1
	}
}
