namespace Rallatro.Interop
{
	/// <summary>
	/// Представляет базовый запрос на удаление объекта.
	/// </summary>
	public class BaseDeleteRequest
	{
		/// <summary>
		/// Значение, указывающее, что объект необходимо удалить принудительно, не выполняя проверки на наличие связанных объектов.
		/// </summary>
		public bool Force { get; set; }

		/// <summary>
		/// Создает новый экземпляр класса.
		/// </summary>
		public BaseDeleteRequest()
		{

		}
	}
}
