using System.Globalization;

namespace Rallatro.Utils
{
   /// <summary>
   /// Содержит методы расширения для строк.
   /// </summary>
   public static class StringExtensions
   {
      /// <summary>
      /// Подставляет аргументы в строку формата (как <see cref="string.Format(string, object[])"/>).
      /// </summary>
      /// <param name="format">Строка формата.</param>
      /// <param name="args">Аргументы.</param>
      /// <returns>Отформатированная строка.</returns>
      public static string FormatWith(this string format, params object[] args)
      {
         return string.Format(CultureInfo.CurrentCulture, format, args);
      }
   }
}
