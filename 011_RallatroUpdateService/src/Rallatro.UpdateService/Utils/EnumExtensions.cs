using System;
using System.ComponentModel;

namespace Rallatro.UpdateService
{
	/// <summary>
	/// Методы расширения службы обновления и агента: описание значения перечисления и приведение типа.
	/// </summary>
	public static class Extensions
	{
		/// <summary>
		/// Возвращает текст атрибута <see cref="DescriptionAttribute"/> значения перечисления, а если его нет, имя значения.
		/// </summary>
		public static string GetDescription(this Enum value)
		{
			var field = value.GetType().GetField(value.ToString());
			var attribute = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
			return attribute?.Description ?? value.ToString();
		}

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
