namespace Rallatro.Environment
{
	/// <summary>
	/// Общие строки приложения, которые читает интеграционный тест 012_Config (DatabaseTestContext).
	/// </summary>
	/// <remarks>
	/// Пространство имен Rallatro.Environment закрывает System.Environment для кода этой сборки в пространствах имен Rallatro.*:
	/// там пишите System.Environment.
	/// </remarks>
	internal static class Resources
	{
		/// <summary>
		/// Название приложения по умолчанию.
		/// </summary>
		public const string DefaultAppName = "RALLATRO УЧЕТ";
	}
}
