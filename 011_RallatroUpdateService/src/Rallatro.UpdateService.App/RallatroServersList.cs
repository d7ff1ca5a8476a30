/*
 * Downloads the XML list of update sources from a fixed address, through the given proxy when one
 * is passed, and returns its entries. A failed download is logged as a warning. That case, a 304
 * reply and a list without sources all yield an empty array. A parse error is not caught.
 */
using Rallatro.UpdateService.Core;
using Rallatro.UpdateService.Xsd.Misc;
using NLog;
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace Rallatro.UpdateService
{
	internal class RallatroSourcesList
	{
		private const string UpdateSourceUrl = "https://update.example/Rallatro-UpdateSources.xml";
		private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

		public async Task<string[]> GetAsync(ProxySettings proxy)
		{
			string fileContents = null;
			try
			{
				fileContents = await DownloadSourceListFileAsync(proxy);
			}
			catch (Exception ex)
			{
				logger.Warn("Не удалось загрузить список серверов обновления ЛЭРС с сайта. " + ex.Message);
			}

			if (fileContents != null)
				logger.Info("Загружен список серверов обновления ЛЭРС");

			if (fileContents != null)
			{
				var content = Rallatro.Utils.XmlParser.Parse<SourceList>(fileContents);
				if (content.Sources != null)
					return content.Sources;
			}
			return Array.Empty<string>();
		}

		private async Task<string> DownloadSourceListFileAsync(ProxySettings proxy)
		{
			using (var handler = new HttpClientHandler())
			{
				if (proxy != null)
					handler.Proxy = proxy.ToWebProxy();

				using (var client = new HttpClient(handler))
				{
					var response = await client.GetAsync(UpdateSourceUrl);
					// A 304 reply becomes null, which GetAsync handles like a failed download by
					// returning an empty array.
					if (response.StatusCode == HttpStatusCode.NotModified)
					{
						return null;
					}
					response.EnsureSuccessStatusCode();

					return await response.Content.ReadAsStringAsync();
				}
			}
		}
	}
}
