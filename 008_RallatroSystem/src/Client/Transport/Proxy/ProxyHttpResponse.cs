/*
 * Parses the raw text of a proxy reply in order: the status line, then header lines up to the
 * first empty line, then everything left over as ResponseData. A failure inside either parsing
 * step is rethrown as ProxyResponseException naming that step, so callers see one exception type
 * for malformed replies.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.IO;

namespace Rallatro.Networking.Proxy
{
    internal class ProxyHttpResponse
    {
        public Version ProtocolVersion { get; private set; }
        public HttpStatusCode StatusCode { get; private set; }
        public string StatusDescription { get; private set; }
        public string ResponseData { get; private set; }
        public Dictionary<string, string> Headers { get { return headers; } }
        Dictionary<string, string> headers = new Dictionary<string, string>();

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="ProxyHttpResponse"/> пустышку, используя строку состояния ответа, заголовки и тело ответа сервера.
        /// </summary>
        /// <param name="responseData">Необработанные данные ответа сервера.</param>
        public ProxyHttpResponse(string responseData)
        {
            using (var sr = new StringReader(responseData))
            {
                try { ParseStatusLine(sr); }
                catch { throw new ProxyResponseException("Ответ прокси-сервера не распознан. Ошибка при разборе строки состояния."); }

                try { ParseHeaders(sr); }
                catch { throw new ProxyResponseException("Ответ прокси-сервера не распознан. Ошибка при разборе заголовков."); }

                // Получаем оставшиеся данные.
                ResponseData = sr.ReadToEnd();
            }
        }

        private void ParseStatusLine(StringReader reader)
        {
            string line = reader.ReadLine();
            int spaceIndex1 = line.IndexOf(' ');
            string versionStr = line.Substring(0, spaceIndex1);

            // Skips the five-character protocol prefix, e.g. "HTTP/1.1 407 Proxy Authentication
            // Required" gives the version text "1.1".
            ProtocolVersion = new Version(versionStr.Substring(5));

            int spaceIndex2 = line.IndexOf(' ', spaceIndex1 + 1);
            // The code is the text between the first and second spaces, 407 in that example, and
            // the description is the rest of the line, so descriptions containing spaces stay
            // whole. A line with no second space makes Substring throw, and the constructor turns
            // that into ProxyResponseException.
            StatusCode = (HttpStatusCode)int.Parse(line.Substring(spaceIndex1 + 1, spaceIndex2 - spaceIndex1 - 1));
            StatusDescription = line.Substring(spaceIndex2 + 1, line.Length - spaceIndex2 - 1);
        }

        private void ParseHeaders(StringReader reader)
        {
            while (true)
            {
                string line = reader.ReadLine();
                // If the text ends before an empty line, ReadLine returns null and this access
                // throws, which the constructor reports as a header parsing error.
                if (line.Length == 0)
                    break;

                int colonIndex = line.IndexOf(':');
                // Lines without a colon, or starting with one, are skipped.
                if (colonIndex > 0)
                {
                    string key = line.Substring(0, colonIndex);
                    string value = line.Substring(colonIndex + 1).Trim();
                    // Обработка множественных заголовков из нескольких прокси-серверов.
                    if (Headers.ContainsKey(key))
                    {
                        // Repeated names are joined with '|', e.g. the two lines "Basic realm=x"
                        // and "NTLM" become "Basic realm=x|NTLM"; ProxyServerAuthScheme and
                        // ProxyClient split on that character. The dictionary uses its default
                        // case-sensitive comparer.
                        Headers[key] = Headers[key] + "|" + value;
                    }
                    else
                    {
                        Headers.Add(key, value);
                    }
                }
            }
        }

        public override string ToString()
        {
            return string.Format("{0} : {1}", (int)StatusCode, StatusDescription);
        }
    }
}
