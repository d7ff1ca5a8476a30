using Rallatro.UpdateService.Core;
using System;

namespace Rallatro.UpdateService
{
	/// <summary>
	/// Представляет результат выполнения процедуры проверки наличия обновлений.
	/// </summary>
	internal class CheckForUpdatesResult : UpdateEngineResult
	{
		/// <summary>
		/// Результат проверки обновлений.
		/// </summary>
		public CheckResult CheckResult { get; private set; }

		/// <summary>
		/// Информация об установленном в системе программном продукте.
		/// </summary>
		public VersionInfo InstalledProductVersion { get; private set; }

		/// <summary>
		/// Инициализирует экземпляр класса <see cref="CheckForUpdatesResult"/>.
		/// </summary>
		public CheckForUpdatesResult(CheckResult checkResult, VersionInfo installedProductVersion)
			: base(UpdateEngineErrorCode.Success, "")
		{
			// A successful result must carry a check result. InstalledProductVersion may be null.
			if (checkResult == null)
				throw new ArgumentNullException("checkResult");

			CheckResult = checkResult;
			InstalledProductVersion = installedProductVersion;
		}

		/// <summary>
		/// Инициализирует экземпляр класса <see cref="CheckForUpdatesResult"/>.
		/// </summary>
		public CheckForUpdatesResult(UpdateEngineErrorCode errorCode, string errorMessage) : base(errorCode, errorMessage) { }

		/// <summary>
		/// Инициализирует экземпляр класса <see cref="CheckForUpdatesResult"/>.
		/// </summary>
		public CheckForUpdatesResult(UpdateEngineErrorCode errorCode, string errorMessage, string errorLink) : base(errorCode, errorMessage, errorLink) { }
	}
}
