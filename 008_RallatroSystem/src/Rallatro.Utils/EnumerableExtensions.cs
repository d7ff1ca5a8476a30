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
   }
}
