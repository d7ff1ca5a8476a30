using System.Collections.Generic;

namespace Rallatro.Utils
{
   /// <summary>
   /// Содержит методы расширения для перечислений.
   /// </summary>
   public static class EnumerableExtensions
   {
      /// <summary>
      /// Возвращает перечисление из одного элемента.
      /// </summary>
      /// <typeparam name="T">Тип элемента.</typeparam>
      /// <param name="item">Элемент.</param>
      /// <returns>Перечисление, содержащее только <paramref name="item"/>.</returns>
      public static IEnumerable<T> Yield<T>(this T item)
      {
         yield return item;
      }

      /// <summary>
      /// Возвращает элементы с различающимися ключами (первый элемент для каждого ключа).
      /// </summary>
      /// <typeparam name="T">Тип элемента.</typeparam>
      /// <typeparam name="TKey">Тип ключа.</typeparam>
      /// <param name="source">Исходное перечисление.</param>
      /// <param name="keySelector">Функция получения ключа элемента.</param>
      /// <returns>Элементы с различающимися ключами.</returns>
      public static IEnumerable<T> Distinct<T, TKey>(this IEnumerable<T> source, System.Func<T, TKey> keySelector)
      {
         var keys = new HashSet<TKey>();
         foreach (var item in source)
            if (keys.Add(keySelector(item)))
               yield return item;
      }
   }
}
