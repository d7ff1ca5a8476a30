namespace Rallatro.Poll.RcRpc
{
	/// <summary>
	/// Ответ выбранной реализации
	/// </summary>
	public class Response
	{
		/// <summary>
		/// Идентификатор запроса
		/// </summary>
		public int id { get; set; }

		/// <summary>
		/// Номер версии протокола
		/// </summary>
		public string jsonrpc { get; private set; } = "2.0";
	}

	/// <summary>
	/// Ответ, содержащий ошибку
	/// </summary>
	public class ErrorResponse : Response
	{
		/// <summary>
		/// Ошибка
		/// </summary>
		public Error error { get; set; }
	}

	/// <summary>
	/// Ответ, содержащий результат выполнения запроса
	/// </summary>
	public class ResultResponse : Response
	{
		/// <summary>
		/// Результат выполнения
		/// </summary>
		public object result { get; set; }
	}

	/// <summary>
	/// Ошибка
	/// </summary>
	public class Error
	{
		/// <summary>
		/// Код ошибки
		/// </summary>
		public int code { get; set; }

		/// <summary>
		/// Сообщение об ошибке
		/// </summary>
		public string message { get; set; }
	}

	/// <summary>
	/// Ответ от сервера RCRPC
	/// </summary>
	internal class ErrorOrResultResponse : Response
	{
		/// <summary>
		/// Результат выполнения
		/// </summary>
		public object result { get; set; }

		/// <summary>
		/// Ошибка
		/// </summary>
		public Error error { get; set; }
	}
}
