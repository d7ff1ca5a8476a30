namespace Rallatro.UpdateService.Control
{
	/// <summary>
	/// Код команды в заголовке сообщения службы обновления (<see cref="MessageHeader.Operation"/>).
	/// Ответ службы на команду приходит с тем же кодом.
	/// </summary>
	public enum IpcCommand : uint
	{
		/// <summary>
		/// Проверить наличие обновлений. Запрос: CheckUpdatesRequest; ответ: CheckUpdatesResponse.
		/// </summary>
		CheckForUpdates = 1,

		/// <summary>
		/// Установить самообновление службы. Запрос: InstallSelfUpdateRequest; ответ: Response.
		/// </summary>
		InstallSelfUpdate = 2,

		/// <summary>
		/// Загрузить найденное обновление продукта. Ответ: Response; ход загрузки: <see cref="DownloadProgress"/>.
		/// </summary>
		DownloadProductUpdate = 3,

		/// <summary>
		/// Установить загруженное обновление. Запрос: InstallUpdateRequest; ответ: Response; ход установки: <see cref="InstallProgress"/>.
		/// </summary>
		InstallProductUpdate = 4,

		/// <summary>
		/// Отменить загрузку обновления. Ответа нет.
		/// </summary>
		CancelDownloadProductUpdate = 5,

		/// <summary>
		/// Найти резервную копию системы. Ответ: BackupInfoResponse или Response с кодом BackupNotFound.
		/// </summary>
		FindBackup = 6,

		/// <summary>
		/// Восстановить систему из последней резервной копии. Ответ: Response.
		/// </summary>
		RestoreBackup = 7,

		/// <summary>
		/// Рассылается службой всем клиентам во время загрузки: DownloadProgressResponse.
		/// </summary>
		DownloadProgress = 100,

		/// <summary>
		/// Рассылается службой всем клиентам во время установки: InstallProgressResponse.
		/// </summary>
		InstallProgress = 101,
	}
}
