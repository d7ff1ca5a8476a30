using System;
using System.Reflection;

namespace Rallatro.Common
{
	/// <summary>
	/// Переносит открытые свойства объекта (запроса или ответа службы обновления) в <see cref="PropertyBag"/> и обратно.
	/// Имя значения совпадает с именем свойства; перечисления передаются числом.
	/// </summary>
	public static class PropertyBagSerializer
	{
		/// <summary>
		/// Записывает открытые свойства объекта, доступные для чтения и записи, в набор значений.
		/// </summary>
		public static PropertyBag Serialize(object value)
		{
			var bag = new PropertyBag();
			if (value == null)
				return bag;

			foreach (var property in value.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0)
					bag[property.Name] = property.GetValue(value);
			}
			return bag;
		}

		/// <summary>
		/// Создает объект и заполняет его свойства значениями набора с теми же именами.
		/// </summary>
		/// <exception cref="InvalidCastException">Значение набора нельзя привести к типу свойства.</exception>
		public static T Deserialize<T>(PropertyBag bag) where T : new()
		{
			var result = new T();
			if (bag == null)
				return result;

			foreach (var property in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (!property.CanWrite || !bag.Contains(property.Name))
					continue;

				var value = bag[property.Name];
				var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
				if (value == null || value is DBNull)
					value = null;
				else if (type.IsEnum)
					value = Enum.ToObject(type, value);
				else if (!type.IsInstanceOfType(value))
					value = Convert.ChangeType(value, type);
				property.SetValue(result, value);
			}
			return result;
		}
	}
}
