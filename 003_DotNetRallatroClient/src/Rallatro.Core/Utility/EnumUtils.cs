using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Rallatro.Utils
{
    /// <summary>
    /// Функции работы с перечислениями: тексты значений и флаги.
    /// </summary>
    public static class EnumUtils
    {
        /// <summary>
        /// Возвращает описание значения перечисления (атрибут Description или LocalizedDescription),
        /// а если его нет, имя значения.
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            return GetAttribute<DescriptionAttribute>(value)?.Description ?? value.ToString();
        }

        /// <summary>
        /// Возвращает краткое описание значения перечисления (атрибут ShortDescription),
        /// а если его нет, описание.
        /// </summary>
        public static string GetShortDescription(this Enum value)
        {
            return GetAttribute<ShortDescriptionAttribute>(value)?.ShortDescription ?? GetDescription(value);
        }

        /// <summary>
        /// Возвращает все значения перечисления.
        /// </summary>
        public static IEnumerable<T> GetValues<T>() where T : struct, Enum
        {
            return Enum.GetValues(typeof(T)).Cast<T>();
        }

        /// <summary>
        /// Собирает значение-флаги из отдельных флагов.
        /// </summary>
        public static T ConstructFlags<T>(this IEnumerable<T> flags) where T : struct, Enum
        {
            ulong result = 0;
            if (flags != null)
            {
                foreach (var flag in flags)
                    result |= Convert.ToUInt64(flag);
            }
            return (T)Enum.ToObject(typeof(T), result);
        }

        /// <summary>
        /// Раскладывает значение-флаги на установленные в нём значения перечисления,
        /// отобранные условием.
        /// </summary>
        public static IEnumerable<T> DeconstructFlags<T>(this T value, Func<T, bool> predicate) where T : struct, Enum
        {
            return GetValues<T>().Where(x => value.HasFlag(x) && predicate(x));
        }

        /// <summary>
        /// Возвращает атрибут значения перечисления или null.
        /// </summary>
        public static TAttribute GetAttribute<TAttribute>(this Enum value) where TAttribute : Attribute
        {
            return GetAttributes<TAttribute>(value).FirstOrDefault();
        }

        /// <summary>
        /// Возвращает все атрибуты указанного типа у значения перечисления.
        /// </summary>
        public static IEnumerable<TAttribute> GetAttributes<TAttribute>(this Enum value) where TAttribute : Attribute
        {
            var field = value.GetType().GetField(value.ToString(), BindingFlags.Public | BindingFlags.Static);
            return field?.GetCustomAttributes<TAttribute>(true) ?? Enumerable.Empty<TAttribute>();
        }

        /// <summary>
        /// Проверяет, есть ли у значения перечисления атрибут указанного типа.
        /// </summary>
        public static bool HasAttribute<TAttribute>(this Enum value) where TAttribute : Attribute
        {
            return GetAttributes<TAttribute>(value).Any();
        }
    }
}
