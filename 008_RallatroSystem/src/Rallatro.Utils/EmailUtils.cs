using System;
using System.Net.Mail;

namespace Rallatro.Utils
{
   /// <summary>
   /// Содержит методы проверки адресов электронной почты.
   /// </summary>
   public static class EmailUtils
   {
      /// <summary>
      /// Проверяет, является ли строка правильным адресом электронной почты.
      /// </summary>
      /// <param name="address">Адрес.</param>
      /// <returns>true, если адрес задан верно; иначе false.</returns>
      public static bool IsValidAddress(string address)
      {
         if (string.IsNullOrWhiteSpace(address))
         {
            return false;
         }
         try
         {
            return new MailAddress(address).Address == address.Trim();
         }
         catch (FormatException)
         {
            return false;
         }
      }
   }
}
