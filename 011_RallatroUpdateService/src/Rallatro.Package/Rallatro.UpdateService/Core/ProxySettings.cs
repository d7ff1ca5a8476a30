using System;
using System.Net;

namespace Rallatro.UpdateService.Core
{
	/// <summary>
	/// Описывает параметры прокси-сервера.
	/// </summary>
	class ProxySettings
	{
		/// <summary>
		/// Получает имя узла, которое является адресом прокси-сервера.
		/// </summary>
		public string Host { get; private set; }

		/// <summary>
		/// Получает порт, через который осуществляется подключение к прокси-серверу.
		/// </summary>
		public ushort Port { get; private set; }

		/// <summary>
		/// Получает значение, определяющее, будет ли проигнорирован прокси-сервер
		/// для локальных адресов.
		/// </summary>
		public bool BypassOnLocal { get; private set; }
		
		/// <summary>
		/// Получает учетные данные для аутентификации к прокси-серверу.
		/// </summary>
		public ICredentials Credentials { get; private set; }

		/// <summary>
		/// Возвращает объект <see cref="IWebProxy"/> с информацией об указанном прокси-сервере.
		/// </summary>
		/// <returns>Объект <see cref="IWebProxy"/>, описывающий параметры прокси-сервера.</returns>
		public IWebProxy ToWebProxy()
		{
			try
			{
				// The port range 0–65535 is enforced by the ushort type. A host that does not form
				// a valid URI raises UriFormatException, which becomes UpdateException.
				return new WebProxy(this.Host, this.Port)
				{
					BypassProxyOnLocal = this.BypassOnLocal,
					Credentials = this.Credentials
				};
			}
			catch (UriFormatException excp)
			{
				throw new UpdateException("Адрес прокси-сервера задан неверно.\r\n\r\n" + excp.Message);
			}
		}

		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="ProxySettings"/>
		/// </summary>
		/// <param name="host">Имя узла, которое является адресом прокси-сервера.</param>
		/// <param name="port">Порт, через который осуществляется подключение к прокси-серверу.</param>
		/// <param name="bypassOnLocal">
		/// Значение, определяющее, будет ли проигнорирован прокси-сервер для локальных адресов.
		/// </param>
		/// <param name="credentials">Учетные данные для аутентификации к прокси-серверу.</param>
		public ProxySettings(string host, ushort port, bool bypassOnLocal, ICredentials credentials)
		{
			// Nothing is validated here; a bad host surfaces only in ToWebProxy. Null credentials
			// mean none are sent.
			this.Host = host;
			this.Port = port;
			this.BypassOnLocal = bypassOnLocal;
			this.Credentials = credentials;
		}
	}
}
