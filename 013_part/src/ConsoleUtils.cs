/*
 * Console prompts for the copy tool: reading a positive number, choosing one of several numbered
 * options, asking whether to back up the target server, and printing warnings in yellow. Each
 * input loop repeats until the reply is valid.
 */
using Rallatro;
using System;

namespace ServerCopy
{
    public static class ConsoleUtils
    {
        public static int GetNumberFromUser()
        {
            int res;
            TryAgain:
            Console.Write($"{Environment.NewLine}Введите новый номер: ");
            // A failed parse leaves res at 0, which fails the check and re-prompts; only values of
            // 1 or more are returned.
            int.TryParse(Console.ReadLine(), out res);
            if (res < 1)
                goto TryAgain;
            return res;
        }

        public static int DisplayUserOptions(params string[] options)
        {
            Console.WriteLine("Выберите вариант решения:");
            for (int i = 0; i < options.Length; i++)
                Console.WriteLine($"{i + 1}) {options[i]}");
            TryAgain:
            Console.Write($"{Environment.NewLine}Введите вариант: ");
            int.TryParse(Console.ReadLine(), out int res);
            // Returns the 1-based number the user typed, not a zero-based index, so 1 means the
            // first option.
            if (res < 1 || res > options.Length)
                goto TryAgain;
            return res;
        }

        public static void DisplayWarningMessage(string message)
        {
            Console.ForegroundColor = ConsoleColor.Yellow;
            Console.WriteLine(message + Environment.NewLine);
            // Colour is reset to white, not to whatever was set before the call.
            Console.ForegroundColor = ConsoleColor.White;
        }

        public static void DisplayWarningMessage(string message, Exception exc)
        {
            DisplayWarningMessage(message + Environment.NewLine + exc.Message);
        }

        public static bool AskUserForBackup(string destServerAddress)
        {
            Console.ForegroundColor = ConsoleColor.Red;
            Console.Write($"{Environment.NewLine}Внимание! Вы собираетесь скопировать объекты на сервер {destServerAddress}.{Environment.NewLine}" +
                $"Мы настоятельно рекомендуем сделать резервную копию БД целевого сервера перед началом операции.{Environment.NewLine}" +
                $"Вы хотите сделать резервную копию сейчас?{Environment.NewLine}" +
                $"[Д] Да   [Н] Нет   (по умолчанию \"Д\"): ");
            Console.ForegroundColor = ConsoleColor.White;
            bool? reply = null;
            do
            {
                string ans = Console.ReadLine();
                // An empty line, or null at end of input, counts as yes. Any reply other than Д/д
                // or Н/н repeats the read without printing the prompt again.
                if (ans == "Д" || ans == "д" || string.IsNullOrEmpty(ans)) reply = true;
                else if (ans == "Н" || ans == "н") reply = false;
            } while (!reply.HasValue);
            return reply.Value;
        }
    }
}
