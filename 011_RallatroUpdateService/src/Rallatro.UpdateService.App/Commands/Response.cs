namespace Rallatro.UpdateService.Commands
{
	/// <summary>
	/// Ответ службы обновления на команду.
	/// </summary>
	public interface IResponse
	{
		/// <summary>
		/// Код результата.
		/// </summary>
		UpdateEngineErrorCode ErrorCode { get; }

		/// <summary>
		/// Сообщение об ошибке.
		/// </summary>
		string ErrorMessage { get; }

		/// <summary>
		/// Ссылка на страницу с решением проблемы.
		/// </summary>
		string ErrorLink { get; }
	}

	/// <summary>
	/// Ответ службы обновления: код результата, сообщение и ссылка.
	/// </summary>
	public class Response : IResponse
	{
		/// <inheritdoc/>
		public UpdateEngineErrorCode ErrorCode { get; set; }

		/// <inheritdoc/>
		public string ErrorMessage { get; set; }

		/// <inheritdoc/>
		public string ErrorLink { get; set; }

		/// <summary>
		/// Инициализирует успешный ответ.
		/// </summary>
		public Response()
		{
		}

		/// <summary>
		/// Инициализирует ответ с указанным результатом.
		/// </summary>
		public Response(UpdateEngineErrorCode errorCode, string errorMessage, string errorLink)
		{
			ErrorCode = errorCode;
			ErrorMessage = errorMessage;
			ErrorLink = errorLink;
		}
	}

	/// <summary>
	/// Запрос проверки обновлений (<see cref="Control.IpcCommand.CheckForUpdates"/>).
	/// </summary>
	public class CheckUpdatesRequest
	{
		/// <summary>
		/// Источник обновлений, заданный вручную (папка или URL); null — источники из настроек службы.
		/// </summary>
		public string UpdateSource { get; set; }
	}

	/// <summary>
	/// Запрос установки самообновления (<see cref="Control.IpcCommand.InstallSelfUpdate"/>).
	/// </summary>
	public class InstallSelfUpdateRequest
	{
	}

	/// <summary>
	/// Запрос установки обновления (<see cref="Control.IpcCommand.InstallProductUpdate"/>).
	/// </summary>
	public class InstallUpdateRequest
	{
		/// <summary>
		/// Пользователь согласен создать резервную копию базы данных.
		/// </summary>
		public bool BackupDataBase { get; set; }
	}
}
