namespace Rallatro.Poll.RcRpc
{
	/// <summary>
	/// Запрос в реализации протокола RCRPC
	/// </summary>
	public class Request
	{
		/// <summary>
		/// Значение поля "method" обязательно для всех запросов. 
		/// </summary>
		public string method { get; set; }

		/// <summary>
		/// Идентификатор запроса
		/// </summary>
		public int id { get; set; }

		/// <summary>
		///  Параметры запроса, определяются конкретной реализацией
		/// </summary>
		public object @params { get; set; }

		/// <summary>
		/// Номер версии протокола
		/// </summary>
		public string jsonrpc { get; private set; } = "2.0";
	}
}
