/*
 * Reads and downloads update files over HTTP from a base address, optionally through a proxy. Call
 * order matters: CheckAvailability first runs CorrectUrl, which may rewrite Uri by appending the
 * updates route when the address proves to be a server root. Every later MapPath builds on the
 * current Uri. A source counts as available unless it serves an offline marker file, whose message
 * then becomes the reason. ReadFile buffers a whole response in memory, while DownloadFile streams
 * to disk in chunks and reports progress.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.IO;
using System.Xml.XPath;
using Rallatro.Utils;
using Rallatro.UpdateService.Xsd.Misc;

namespace Rallatro.UpdateService.Core
{

	/// <summary>
    /// Источник обновлений через HTTP
    /// </summary>
    internal class UpdateSourceHttp : UpdateSource
    {
	    /// <summary> Настройки прокси-сервера для подключения</summary>
	    private readonly ProxySettings _proxy;

	    /// <summary>
	    /// Path probed relative to the base address to recognise a server root; see CorrectUrl.
	    /// </summary>
	    private const string RallatroServerInfoEndpoint = "api/v1/ServerInfo";

	    private const string RallatroServerUpdatesRoute = "Updates";

	    /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="uri">Путь к файлу manifest.xml</param>
        /// <param name="proxy">Настройки прокси-сервера для подключения</param>
        public UpdateSourceHttp(Uri uri, ProxySettings proxy)
        {
            Uri = uri ?? throw new ArgumentNullException("uri");
	        _proxy = proxy;
        }

        public Uri Uri { get; private set; }

        public override async Task CheckAvailability()
        {
	        await CorrectUrl();

			byte[] offlineXml;
            try
            {
                // Any read failure, a 404 included, means there is no offline marker and the
                // source counts as available. The marker is looked up at the source root, not
                // under an architecture folder.
                offlineXml = await ReadFile(MapPath("Source-Offline.xml"));
            }
            catch (UpdateException)
            {
                //Любая ошибка - считаем, что сервер доступен
                return;
            }

            SourceOffline sourceOffline;
            try
            {
	            sourceOffline = XmlParser.Parse<SourceOffline>(offlineXml, Encoding.UTF8);
            }
            catch (InvalidOperationException exception)
            {
                throw new SourceUnavailableException(exception.JoinMessages(" "));
            }

            // A marker that parses means the source is deliberately offline, and its Message is
            // the reason passed to the caller.
            throw new SourceUnavailableException(sourceOffline.Message);
        }

        /// <summary>
        /// Если источник - это корень сервера, добавляет сегмент Updates
        /// </summary>
        private async Task CorrectUrl()
        {
	        // The address already ends in the route, with or without a trailing slash and in any
	        // case, so there is nothing to probe. This also keeps a repeated CheckAvailability
	        // from appending the segment twice.
	        if (Uri.LocalPath.EndsWith(RallatroServerUpdatesRoute, StringComparison.OrdinalIgnoreCase) ||
	            Uri.LocalPath.EndsWith(RallatroServerUpdatesRoute + "/", StringComparison.OrdinalIgnoreCase))
	        {
		        return;
	        }

	        try
	        {
		        // Предположим, что это корневой URL сервера. Проверим endpoint сервера
		        byte[] serverInfoBytes = await ReadFile(MapPath(RallatroServerInfoEndpoint));
		        string content = Encoding.UTF8.GetString(serverInfoBytes);
		        // Only a response body containing that marker text switches the address. Any other
		        // body, or a failed request, leaves Uri as it was.
		        if (content.Contains("RallatroServer")) AppendUpdatesRoute();
	        }
	        catch (UpdateException)
	        {
		        //Ошибка - оставляем адрес источника без изменений
	        }
        }


        private void AppendUpdatesRoute()
        {
	        var uriBuilder = new UriBuilder(Uri);
	        // Trailing slashes are trimmed first so exactly one separator is added: a base path of
	        // '/' or '/srv/' becomes '/Updates' or '/srv/Updates'.
	        uriBuilder.Path = uriBuilder.Path.TrimEnd('/') + "/" + RallatroServerUpdatesRoute;
	        Uri = uriBuilder.Uri;
        }

		public override Task<byte[]> ReadFile(ProcessorArchitectureType processorArchitecture, string fileName)
        {
            if (fileName == null) throw new ArgumentNullException("fileName");

            string uri = MapPath(processorArchitecture, fileName);

            return ReadFile(uri);
        }


        protected async Task<byte[]> ReadFile(string uri)
		{
			if (uri == null) throw new ArgumentNullException("uri");

			// A new client per call, with GZip responses decompressed automatically. The proxy is
			// applied only when settings were given.
			using var client = new HttpClient(new HttpClientHandler { Proxy = _proxy?.ToWebProxy(), AutomaticDecompression = DecompressionMethods.GZip });

			try
			{
				using HttpResponseMessage response = await client.GetAsync(uri);
				// A 404 gets its own message pointing at a misconfigured source; other failure
				// codes use the server's reason phrase.
				if (response.StatusCode == HttpStatusCode.NotFound)
					throw new UpdateException("В источнике отсутствует необходимый файл. Обратитесь к администратору для обновления источника. Проверьте также, что источник задан правильно.");

				if (!response.IsSuccessStatusCode) throw new UpdateException(response.ReasonPhrase);
				using var memoryStream = new MemoryStream();
				using Stream stream = await response.Content.ReadAsStreamAsync();
				await stream.CopyToAsync(memoryStream);
				return memoryStream.ToArray();
			}
			catch (Exception exception) when (exception is IOException || exception is HttpRequestException)
			{
				// Network and stream errors become UpdateException. The UpdateException thrown
				// above for bad status codes passes through untouched, because the filter does not
				// match it.
				throw new UpdateException(exception.JoinMessages(" "));
			}
		}

        /// <summary>
        /// Скачивает файл из источника обновления
        /// </summary>
        /// <param name="processorArchitecture">Разрядность процессора, под который требуется скачать файл</param>
        /// <param name="fileName">Имя скачиваемого файла. Относительный путь от корня источника</param>
        /// <param name="destFileName">Имя локального файла, в который будет сохранен результат</param>
        /// <param name="downloadProgressCallback">Обработчик события прогресса загрузки файл</param>
        public override async Task DownloadFile(ProcessorArchitectureType processorArchitecture, string fileName, string destFileName, DownloadProgressCallback downloadProgressCallback)
        {
            if (fileName == null) throw new ArgumentNullException("fileName");
            if (destFileName == null) throw new ArgumentNullException("destFileName");

            string uri = MapPath(processorArchitecture, fileName);

            try
            {
                var handler = new HttpClientHandler { Proxy = _proxy?.ToWebProxy() };
                using var client = new HttpClient(handler);
                // The destination is created or truncated before the request is sent, and is held
                // with no sharing until the method ends.
                using var fileStream = new FileStream(destFileName, FileMode.Create, FileAccess.Write, FileShare.None);
                using HttpResponseMessage response = await client.GetAsync(uri);
                if (!response.IsSuccessStatusCode) throw new UpdateException(response.ReasonPhrase);

                // Reads in 8 KB chunks. After each chunk is written, the callback gets new event
                // args built from that chunk's byte count and may cancel by setting Cancel.
                var buffer = new byte[8192];
                using Stream stream = await response.Content.ReadAsStreamAsync();
                while (true)
                {
	                int bytesRead = await stream.ReadAsync(buffer, 0, buffer.Length);
	                if (bytesRead == 0) break;

	                fileStream.Write(buffer, 0, bytesRead);

	                if (downloadProgressCallback != null)
	                {
		                // Вызов обработчика прогресса
		                var eventArgs = new DownloadProgressEventArgs(bytesRead);
		                downloadProgressCallback(eventArgs);
		                if (eventArgs.Cancel) throw new UserCancelledException();
	                }
                }
                await fileStream.FlushAsync();
            }
			catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException || exception is HttpRequestException || exception is TaskCanceledException)
            {
                // Only the listed types are translated, including the TaskCanceledException of a
                // timed-out request. An UpdateException from a bad status and
                // UserCancelledException pass through unchanged.
                throw new UpdateException(exception.Message);
			}
        }

        /// <summary>
        /// Получает полный путь до файла, доступного в источнике
        /// </summary>
        /// <param name="path">Путь относительно адреса источника.</param>
        protected string MapPath(string path)
        {
            if (path == null) throw new ArgumentNullException("path");
            if (path.Length == 0) throw new ArgumentException("Путь не может быть пустым.", "path"); 
            // Joins with exactly one slash and turns backslashes into slashes: a base ending in
            // '/Updates/' and path '\sub\a.zip' give '…/Updates/sub/a.zip'.
            return $"{Uri.AbsoluteUri.TrimEnd('/')}/{path.Replace('\\', '/').TrimStart('/')}";
        }

        /// <summary>
        /// Получает полный путь до файла, доступного в источнике
        /// </summary>
        /// <param name="processorArchitecture">Разрядность процессора, под который требуется найти файл</param>
        /// <param name="path">Путь относительно папки разрядности в источнике.</param>
        protected string MapPath(ProcessorArchitectureType processorArchitecture, string path)
        {
            if (path == null) throw new ArgumentNullException("path");
            if (path.Length == 0) throw new ArgumentException("Путь не может быть пустым.", "path");
            // The architecture folder is the enum value's name, the same layout the directory
            // source uses.
            return MapPath($"{processorArchitecture}/{path}");
        }

        public override string ToString()
        {
            return Uri.AbsoluteUri;
        }
    }
}
