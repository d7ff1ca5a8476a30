namespace Rallatro.Interop
{
	/// <summary>
	/// Действия, связанные с редактированием группы объектов учета.
	/// </summary>
	public enum NodeGroupEditAction
	{
		/// <summary>
		/// Возвращает список групп.
		/// </summary>
		GetList = 0,
		/// <summary>
		/// Возвращает параметры свойств группы.
		/// </summary>
		GetProperties = 1,
		/// <summary>
		/// Сохраняет параметры свойств группы.
		/// </summary>
		Save = 2,
		/// <summary>
		/// Удаляет группу.
		/// </summary>
		Delete = 3
	}
}
