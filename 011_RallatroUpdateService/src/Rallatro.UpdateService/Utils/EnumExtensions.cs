using System;
using System.ComponentModel;

namespace Rallatro.UpdateService
{
	/// <summary>
	/// Методы расширения службы обновления: приведение типа. Описание значения перечисления — Rallatro.Utils.EnumUtils.GetDescription.
	/// </summary>
	public static class Extensions
	{
		/// <summary>
		/// Приводит объект к указанному типу.
		/// </summary>
		/// <exception cref="InvalidCastException">Объект не является объектом типа <typeparamref name="T"/>.</exception>
		public static T CastTo<T>(this object value)
		{
			return (T)value;
		}
	}
}
