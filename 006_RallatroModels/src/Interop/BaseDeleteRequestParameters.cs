using Rallatro.Core;

namespace Rallatro.Interop
{
	/// <summary>
	/// Представляет параметры запроса на удаление объекта.
	/// </summary>
	public class BaseDeleteRequestParameters
	{
		/// <summary>
		/// Идентификатор объекта, который требуется удалить.
		/// </summary>
		public int Id;
		/// <summary>
		/// <para>При удалении объекта необходимо проводить проверки на наличие связанных объектов.</para>
		/// <para>Признак того, что все проверки нужно сделать во время удаления, чтобы в случае успешного прохождения проверок уменьшить количество обращений серверу.</para>
		/// <para>НЕ РЕАЛИЗОВАНО, всегда подразумевается что равно true.</para>
		/// </summary>
		public bool Unconditional;

		/// <summary>
		/// Создает новый экземпляр класса с параметрами по умолчанию.
		/// </summary>
		public BaseDeleteRequestParameters()
		{

		}
	}
}
