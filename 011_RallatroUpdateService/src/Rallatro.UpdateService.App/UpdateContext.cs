using Rallatro.UpdateService.Core;
using System;

namespace Rallatro.UpdateService
{
	/// <summary>
	/// Представляет набор данных, участвующих в процессе установки обновления.
	/// </summary>
	internal class UpdateContext
	{
		/// <summary>
		/// Информация об установленном в системе программном продукте.
		/// </summary>
		public InstalledProduct InstalledProduct { get; }

		/// <summary>
		/// Результат проверки обновлений.
		/// </summary>
		public CheckResult CheckResult { get; set; }

		/// <summary>
		/// Папка распределения обновлений.
		/// </summary>
		public DistributionDirectory DistributionDirectory { get; set; }

		/// <summary>
		/// Папка загрузки обновлений.
		/// </summary>
		public DownloadDirectory DownloadDirectory { get; set; }

		/// <summary>
		/// Загрузчик обновлений.
		/// </summary>
		public UpdateDownloader Downloader { get; set; }

		/// <summary>
		/// Инициализирует экземпляр класса <see cref="UpdateContext"/>.
		/// </summary>
		/// <param name="installedProduct">Информация об установленном программном продукте.</param>
		public UpdateContext(InstalledProduct installedProduct)
		{
			// The installed product is required from the start. The other properties are set later
			// during the update and are null until then.
			this.InstalledProduct = installedProduct ?? throw new ArgumentNullException("installedProduct");
		}
	}
}
