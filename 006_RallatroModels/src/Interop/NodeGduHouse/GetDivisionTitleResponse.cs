namespace Rallatro.Interop
{
	/// <summary>
	/// Параметры ответа на запрос идентификатора устровства присоединенного к подстанции.
	/// </summary>
	public class GetDivisionTitleResponse
	{
		/// <summary>
		/// Идентификатор устройства присоединенного к подстанции
		/// </summary>
		public string Title { get; set; }
	}
}
