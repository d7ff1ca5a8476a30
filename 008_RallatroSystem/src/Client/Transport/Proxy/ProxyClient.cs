using System;
using System.Net.Sockets;
using System.Security;
using System.Text;

namespace Rallatro.Networking.Proxy
{
    /// <summary>
    /// HTTP-socket для подключения к прокси-серверу.
    /// </summary>
    internal class ProxyClient
    {
        /// <summary>
        /// The socket must already be connected to the proxy; this class never closes it.
        /// </summary>
        Socket socket;

        /// <summary>
        /// Схема аутентификации на прокси-сервере.
        /// </summary>
        ProxyAuthScheme authScheme;
        /// <summary>
        /// Имя пользователя для базовой аутентификации (<see cref="ProxyAuthScheme.Basic"/>).
        /// </summary>
        string userName;
        /// <summary>
        /// Пароль пользователя для базовой аутентификации (<see cref="ProxyAuthScheme.Basic"/>).
        /// </summary>
        SecureString password;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="ProxyClient"/>.
        /// </summary>
        public ProxyClient(Socket socket, ProxyAuthScheme authScheme, string userName, SecureString password)
        {
            // Конструктор не генерирует никаких исключений, кроме формальной проверки параметров.

            // Проверка socket.
            if (socket == null)
                throw new ArgumentNullException("socket");

            // Проверка authScheme.
            if (authScheme != ProxyAuthScheme.None && authScheme != ProxyAuthScheme.Basic && authScheme != ProxyAuthScheme.NTLM)
                throw new ArgumentOutOfRangeException("authScheme", authScheme, "Схема аутентификации задана неверно.");

            // Если задана база аутентификация...
            if (authScheme == ProxyAuthScheme.Basic)
            {
                // Проверка userName.
                if (userName == null)
                    throw new ArgumentNullException("userName");
                // Basic requires a non-empty user name, but an empty password is accepted.
                if (userName.Length == 0)
                    throw new ArgumentException("Имя пользователя должно быть задано.", "userName");

                // Проверка password.
                if (password == null)
                    throw new ArgumentNullException("password");
            }
            // В остальных случаях имя пользователя и пароль аутентификации должны быть пустыми.
            else
            {
                // For None and NTLM both credentials must be null; an empty string is rejected
                // too.
                if (userName != null)
                    throw new ArgumentException("Имя пользователя может быть задано только для Basic-аутентификации.", "userName");
                if (password != null)
                    throw new ArgumentException("Пароль может быть задан только для Basic-аутентификации.", "password");
            }

            this.socket = socket;
            this.authScheme = authScheme;
            this.userName = userName;
            this.password = password;
        }

        /// <summary>
        /// Подключается к удаленному узлу через прокси.
        /// </summary>
        public void ConnectToRemoteHost(string host, ushort port)
        {
            // Формальная проверка параметров.
            if (!socket.Connected)
                throw new InvalidOperationException("Соединение не было установлено.");
            if (host == null)
                throw new ArgumentNullException("host");
            // Whitespace-only host names are rejected; otherwise the host is sent exactly as
            // given.
            if (host.Trim().Length == 0)
                throw new ArgumentException("Имя удаленного узла должно быть задано.", "host");
 
            // Отправляем запрос КЛИЕНТ-ПРОКСИ.
            var response = SendConnectRequest(host, port);

            // Подключение выполнено успешно.
            if (response.StatusCode == System.Net.HttpStatusCode.OK)
                return;
            
            // Если требуется аутентификация...
            if (response.StatusCode == System.Net.HttpStatusCode.ProxyAuthenticationRequired)
            {
                // Если схема аутентификации не задана.
                if (authScheme == ProxyAuthScheme.None)
                    throw new ProxyException(System.Net.HttpStatusCode.ProxyAuthenticationRequired, "Требуется авторизация на прокси-сервере.");

                // Проверяем поддержку выбранной схемы.
                if (!ProxyServerAuthScheme.IsAuthSchemeSupportedByServer(authScheme, response))
                {
                    // Reached only when the proxy does not offer the configured scheme. If it does
                    // offer it, the Basic credentials already sent with the first request were
                    // refused, and the code falls through to the generic throw below with the
                    // proxy status.
                    string errorText = (authScheme == ProxyAuthScheme.Basic ? "Прокси-сервер не поддерживает авторизацию по имени и паролю (Basic)." : "Прокси-сервер не поддерживает Windows-авторизацию (NTLM).") +
                        "\r\nПоддерживаются следующие методы авторизации: ";

                    // ProxyHttpResponse joins repeated headers with '|', so splitting gives one
                    // entry per offered scheme: "Basic realm=x|NTLM" gives two entries.
                    var proxyAuthHeaders = response.Headers["Proxy-Authenticate"].Split('|');
                    for (int i = 0; i < proxyAuthHeaders.Length; i++)
                    {
                        if (i != 0)
                            errorText += ", ";
                        // Basic and NTLM are given readable names and any other scheme is listed
                        // as sent. This check is case-sensitive, unlike the one in
                        // IsAuthSchemeSupportedByServer.
                        errorText += proxyAuthHeaders[i].StartsWith("Basic", StringComparison.Ordinal) ? "по имени и паролю" : (proxyAuthHeaders[i].StartsWith("NTLM", StringComparison.Ordinal) ? "Windows-авторизация" : proxyAuthHeaders[i]);
                    }
                    errorText += ".";
                    throw new ProxyException(System.Net.HttpStatusCode.ProxyAuthenticationRequired, errorText);
                }
            }

            // Неподдерживаемые и ошибочные ответы.
            throw new ProxyException(response.StatusCode, response.StatusDescription);
        }

        /// <summary>
        /// Отправляет запрос на подключение к удаленному узлу.
        /// </summary>
        private ProxyHttpResponse SendConnectRequest(string host, ushort port)
        {
            // Готовим запрос.
            ProxyHttpRequest request = new ProxyHttpRequest(socket, "CONNECT", string.Format("{0}:{1}", host, port));

            // При базовой аутентификации...
            if (authScheme == ProxyAuthScheme.Basic)
            {
                // Добавляем корректный заголовок в соответствии со схемой аутентификации.
                byte[] authData = Encoding.UTF8.GetBytes(string.Format("{0}:{1}", userName, SecureStringHelper.ConvertToUnsecureString(password)));
                // Credentials go in the first CONNECT request, before any challenge. The value is
                // base64 of UTF-8 "user:password": user "u" and password "p" give "Basic dTpw".
                request.Headers["Proxy-Authorization"] = string.Format("Basic {0}", Convert.ToBase64String(authData));

                // Возвращаем ответ прокси-сервера.
                return request.GetResponse();
            }
            // При Windows-аутентификации...
            else if (authScheme == ProxyAuthScheme.NTLM)
            {
                // NTLM passes the constructor checks, but every connect attempt with it throws
                // here.
                throw new NotSupportedException("NTLM аутентификация не поддерживается на данной платформе.");
            }

            // На случай, если схема аутентификации не задана.
            return request.GetResponse();
        }
    }
}
