using System;
using Rallatro.Activation;

namespace Rallatro.UpdateService
{
	/// <summary>
	/// Сведения о лицензии ЛЭРС УЧЕТ, прочитанные из подписанного блока лицензии базы данных (Version.License).
	/// </summary>
	internal class LicenseInformation
	{
		/// <summary>
		/// Тип лицензии.
		/// </summary>
		public RallatroLicenseType LicenseType { get; set; }

		/// <summary>
		/// Серийный номер.
		/// </summary>
		public int SerialNumber { get; set; }

		/// <summary>
		/// Номер лицензии.
		/// </summary>
		public int LicenseNumber { get; set; }

		/// <summary>
		/// Дата окончания действия лицензии; <see cref="DateTime.MinValue"/>, если лицензия бессрочная.
		/// </summary>
		public DateTime ExpireDate { get; set; }

		/// <summary>
		/// Дата окончания подписки на обновления.
		/// </summary>
		public DateTime SubscriptionExpireDate { get; set; }
	}
}
