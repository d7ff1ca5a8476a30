namespace Rallatro.UpdateService.Control
{
	/// <summary>
	/// Подключение клиента к серверу именованного канала.
	/// </summary>
	interface ISession
	{
		/// <summary>
		/// Отсылает сообщение клиенту.
		/// </summary>
		void SendMessage(byte[] messageData);
	}

	/// <summary>
	/// Обработчик приема сообщения по каналу; sender — сессия клиента (<see cref="ISession"/>).
	/// </summary>
	delegate void MessageReceivedHandler(object sender, MessageReceivedEventArgs e);
}
