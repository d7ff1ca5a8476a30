namespace Rallatro.UpdateService
{
	/// <summary>
	/// Режим выбора источника обновлений (значение SourceMode в реестре).
	/// </summary>
	internal enum UpdateSourceMode
	{
		/// <summary>
		/// Серверы ЛЭРС УЧЕТ из списка источников производителя.
		/// </summary>
		RallatroServers = 0,

		/// <summary>
		/// Источник, заданный пользователем (папка или HTTP-ресурс).
		/// </summary>
		Custom = 1,
	}
}
