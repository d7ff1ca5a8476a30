/*
 * Builds one HTTP request line plus headers, writes it as ASCII to an already connected socket and
 * reads the reply until the blank line that ends the headers. The text is then handed to
 * ProxyHttpResponse for parsing. Callers fill Headers after construction and before GetResponse,
 * because the request text is built only at send time.
 */
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;

namespace Rallatro.Networking.Proxy
{
    internal class ProxyHttpRequest
    {
        Socket socket;

        public Dictionary<string, string> Headers { get { return headers; } }
        Dictionary<string, string> headers = new Dictionary<string, string>();

        string requestLine;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="ProxyHttpRequest"/>, используя HTTP-метод и URL для получения ресурса.
        /// </summary>
        public ProxyHttpRequest(Socket socket, string method, string url)
        {
            this.socket = socket;
            // Формируем начальную строку.
            requestLine = string.Format("{0} {1} HTTP/1.1", method, url);
        }

        /// <summary>
        /// Получает ответ сервера на запрос.
        /// </summary>
        public ProxyHttpResponse GetResponse()
        {
            // Формируем запрос для отправки.
            var request = BuildRequest();
            var buffer = Encoding.ASCII.GetBytes(request);

            // Отправляем запрос.
            socket.Send(buffer);

            // Принимаем данные.
            buffer = new byte[65536];
            // A first read of zero bytes means the peer closed before answering, which is reported
            // as an error rather than parsed as an empty reply.
            int len = socket.Receive(buffer);
            if (len == 0) throw new ProxyResponseException("Соединение закрыто удаленной стороной.");

            string response = Encoding.UTF8.GetString(buffer, 0, len);

            // Принимаем оставшиеся данные.
            while (socket.Available != 0 || !response.Contains("\r\n\r\n"))
            {
                int bytesRead = socket.Receive(buffer);
                if (bytesRead == 0) break;
                response += Encoding.UTF8.GetString(buffer, 0, bytesRead);
                len += bytesRead;
            }

            return new ProxyHttpResponse(response);
        }

        private string BuildRequest()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(requestLine);
            foreach (var header in Headers)
                sb.AppendLine(string.Format("{0}: {1}", header.Key, header.Value));
            sb.AppendLine();
            return sb.ToString();
        }

        public override string ToString()
        {
            return BuildRequest();
        }
    }
}
