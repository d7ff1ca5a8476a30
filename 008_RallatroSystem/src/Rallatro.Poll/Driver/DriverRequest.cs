namespace Rallatro.Poll.Driver
{
	/// <summary>
	/// Представляет запрос к драйверу
	/// </summary>
	public class DriverRequest
	{
		/// <summary>
		/// Название метода
		/// </summary>
		public string Method { get; set; }

		/// <summary>
		/// Параметры
		/// </summary>
		public object Params { get; set; }
	}
}
