using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Rallatro.UpdateService.Xsd.Plugins;
using NLog;

namespace Rallatro.UpdateService.Core
{
	/// <summary>
	/// Выполняет проверку доступных обновлений внешних модулей.
	/// </summary>
	internal class PluginsUpdateChecker
	{
		/// <summary>
		/// Создает новый экземпляр <see cref="PluginsUpdateChecker"/>.
		/// </summary>
		/// <param name="installedProduct">Информация об установленном продукте.</param>
		public PluginsUpdateChecker(InstalledProduct installedProduct)
		{
			if (installedProduct == null)
				throw new ArgumentNullException(nameof(installedProduct));
			this.installedProduct = installedProduct;
		}

		/// <summary>
		/// Проверяет, какие файлы внешних модулей требуют обновления.
		/// </summary>
		/// <param name="source">Источник обновлений.</param>
		public async Task<UpdatePluginsInformation> Check(UpdateSource source)
		{
			// Загружаем и разбираем манифест обновления внешних модулей
			byte[] manifestContents;
			try
			{
				// A missing plugins manifest is not an error: it is logged and null returned.
				// Parse errors from the next line do propagate.
				manifestContents = await source.ReadFile(ProcessorArchitectureType.Neutral, ManifestParser.PLUGINS_MANIFEST_FILE_NAME);
			}
			catch (UpdateException excp)
			{
				logger.Info("Не удалось загрузить манифест обновления внешних модулей. " + excp.Message);
				return null;
			}
			var manifest = ManifestParser.ParsePluginsManifest(manifestContents, ManifestParser.ManifestEncoding, ProcessorArchitectureType.Neutral);
			
			// Процессы, которые нужно закрыть перед обновлением
			var applications = new List<string>();
			if (manifest.Applications?.Processes != null)
			{
				foreach (string process in manifest.Applications.Processes)
				{
					// Duplicates are dropped case-insensitively, keeping the first spelling seen.
					if (!applications.Contains(process, StringComparer.OrdinalIgnoreCase))
						applications.Add(process);
				}
			}
			
			// Проверка файлов внешних модулей
			List<UpdateFileInformation> filesForUpdate = new List<UpdateFileInformation>();
			if (manifest.Plugins?.List != null)
			{
				// The source kind only matters for plugins whose file is absent.
				bool isRallatroSource = source is UpdateSourceRallatro;
				this.CheckPlugins(manifest.Plugins.List, filesForUpdate, isRallatroSource);
			}

			return new UpdatePluginsInformation(applications.ToArray(), filesForUpdate.ToArray());
		}

		private void CheckPlugins(Plugin[] pluginList, List<UpdateFileInformation> list, bool isRallatroSource)
		{
			foreach (var plugin in pluginList)
			{
				// One plugin without distribution data aborts the whole check.
				if (plugin.Distribution == null)
				{
					throw new InvalidManifestException("Для внешнего модуля должна быть задана информация о распространении.");
				}

				if (IsPluginUpdateRequired(plugin, isRallatroSource))
				{
					logger.Info($"+ Внешний модуль {plugin.FileName} нуждается в обновлении.");
					var distribution = UpdateChecker.CreateUpdateDistributionEntry(plugin.Distribution, Rallatro.UpdateService.Core.ProcessorArchitectureType.Neutral);
					var file = new UpdateFileInformation(plugin.FileName, plugin.LastWriteTime, distribution);
					list.Add(file);
				}
			}
		}

		/// <summary>
		/// Определяет, требует ли файл внешнего модуля обновления.
		/// </summary>
		/// <param name="plugin">Внешний модуль.</param>
		/// <param name="isRallatroSource">Источник обновлений - сайт разработчика.</param>
		private bool IsPluginUpdateRequired(Plugin plugin, bool isRallatroSource)
		{
			if (!this.installedProduct.IsFileExists(plugin.FileName))
			{
				// Если файл модуля отсутствует, устанавливаем его, только если сервер не установлен и источник - не сайт разработчика
				return this.installedProduct.IsServerInstalled || isRallatroSource ? false : true;
			}

			// Проверяем версию модуля
			var path = this.installedProduct.MapPath(plugin.FileName);
			var installedVersionInfo = FileVersionInfo.GetVersionInfo(path);
			
			if (installedVersionInfo.FileVersion == null)
			{
				logger.Warn($"Существующий файл внешнего модуля {path} не содержит информации о версии. Внешний модуль будет обновлен.");
				return true;
			}
			string version = installedVersionInfo.FileVersion;

			// Дополняем версию до четырех компонентов
			for (int i = 1 + version.Count(x => x == '.'); i < 4; i++)
				version += ".0";
			
			if (!Version.TryParse(version, out Version installed))
			{
				logger.Warn($"Существующий файл внешнего модуля {path} содержит неверную информацию о версии ({installedVersionInfo.FileVersion}). Внешний модуль будет обновлен.");
				return true;
			}
			// Not padded, and it throws on a malformed string. Only a strictly greater version
			// triggers an update.
			Version available = new Version(plugin.Version);
			if (available > installed)
			{
				return true;
			}
			return false;
		}

		private readonly InstalledProduct installedProduct;
	    private static readonly ILogger logger = LogManager.GetCurrentClassLogger();
    }
}
