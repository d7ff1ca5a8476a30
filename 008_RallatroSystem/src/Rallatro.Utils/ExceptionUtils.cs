using System;
using System.Text;

namespace Rallatro.Utils
{
   /// <summary>
   /// Содержит методы получения текста исключений.
   /// </summary>
   public static class ExceptionUtils
   {
      /// <summary>
      /// Объединяет сообщения исключения и всех его вложенных исключений.
      /// </summary>
      /// <param name="exception">Исключение.</param>
      /// <param name="separator">Разделитель сообщений.</param>
      /// <returns>Сообщения через разделитель.</returns>
      public static string JoinMessages (this Exception exception, string separator = " ")
      {
         var builder = new StringBuilder ();

         for (var e = exception; e != null; e = e.InnerException)
         {
            if (string.IsNullOrEmpty (e.Message))
               continue;

            if (builder.Length > 0)
               builder.Append (separator);

            builder.Append (e.Message);
         }

         return builder.ToString ();
      }

      /// <summary>
      /// Возвращает полное описание исключения: тип, сообщение и стек вызовов, а также вложенные исключения.
      /// </summary>
      /// <param name="exception">Исключение.</param>
      /// <returns>Текст описания.</returns>
      public static string Dump (this Exception exception)
      {
         var builder = new StringBuilder ();

         for (var e = exception; e != null; e = e.InnerException)
         {
            if (e != exception)
               builder.AppendLine ("---> Вложенное исключение:");

            builder.AppendLine (e.GetType ().FullName + ": " + e.Message);

            if (e.StackTrace != null)
               builder.AppendLine (e.StackTrace);
         }

         return builder.ToString ();
      }
   }
}
