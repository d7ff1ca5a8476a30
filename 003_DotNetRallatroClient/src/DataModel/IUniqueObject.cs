using System;

namespace Rallatro.Core
{
	/// <summary>
	/// Объект с уникальным идентификатором.
	/// </summary>
	public interface IUniqueObject
	{
		/// <summary>
		/// Идентификатор.
		/// </summary>
		int Id { get; }
	}

	/// <summary>
	/// Объект с пользовательским уникальным идентификатором.
	/// </summary>
	public interface IUniquieCustomObject
	{
		/// <summary>
		/// Пользовательский идентификатор.
		/// </summary>
		Guid? CustomId { get; }
	}
}
