using System;

namespace Rallatro.UpdateAgent
{
    /// <summary>
    /// Параметры запуска агента обновления, заданные в командной строке.
    /// </summary>
    public class RunParameters
    {
        /// <summary>
        /// Описание параметров командной строки.
        /// </summary>
        public const string Usage =
            "Rallatro.UpdateAgent.exe [/check] [/source:<папка или URL>] [/owner:<окно>] [/auto] [/settings:<окно>]\r\n\r\n" +
            "/check - сразу начать проверку обновлений;\r\n" +
            "/source - источник обновлений вместо источников из настроек службы;\r\n" +
            "/owner - дескриптор окна-владельца окна обновления;\r\n" +
            "/auto - обновить без окна (код выхода: 0 - успешно, 1 - ошибка, 2 - истекло время ожидания, 3 - нет доступа к службе);\r\n" +
            "/settings - открыть настройки службы обновления, окно-владелец задается дескриптором.";

        /// <summary>
        /// Начать проверку обновлений сразу после открытия окна (/check).
        /// </summary>
        public bool StartCheck { get; set; }

        /// <summary>
        /// Источник обновлений (/source:); null — источники из настроек службы.
        /// </summary>
        public string UpdateSource { get; set; }

        /// <summary>
        /// Окно-владелец окна агента (/owner: или /settings:).
        /// </summary>
        public IntPtr OwnerWindow { get; set; }

        /// <summary>
        /// Обновить без окна (/auto).
        /// </summary>
        public bool AutoUpdate { get; set; }

        /// <summary>
        /// Открыть только окно настроек (/settings:); так агент перезапускает себя с правами администратора.
        /// </summary>
        public bool ShowSettings { get; set; }

        /// <summary>
        /// Разбирает параметры командной строки.
        /// </summary>
        /// <exception cref="ArgumentException">Неизвестный параметр или неверное значение.</exception>
        public static RunParameters Parse(string[] args)
        {
            var parameters = new RunParameters();
            foreach (var arg in args)
            {
                var colon = arg.IndexOf(':');
                var name = (colon < 0 ? arg : arg.Substring(0, colon)).ToLowerInvariant();
                var value = colon < 0 ? null : arg.Substring(colon + 1);

                if (name == "/check")
                    parameters.StartCheck = true;
                else if (name == "/auto")
                    parameters.AutoUpdate = true;
                else if (name == "/source" && !string.IsNullOrEmpty(value))
                    parameters.UpdateSource = value;
                else if (name == "/owner" && value != null)
                    parameters.OwnerWindow = ParseHandle(value);
                else if (name == "/settings" && value != null)
                {
                    parameters.ShowSettings = true;
                    parameters.OwnerWindow = ParseHandle(value);
                }
                else if (name == "/parentpid" && value != null)
                {
                    // процесс, открывший настройки, сам ждет завершения агента
                }
                else
                    throw new ArgumentException("Неверный параметр командной строки: " + arg);
            }
            return parameters;
        }

        private static IntPtr ParseHandle(string value)
        {
            long handle;
            if (!long.TryParse(value, out handle))
                throw new ArgumentException("Дескриптор окна задан неверно: " + value);
            return new IntPtr(handle);
        }
    }
}
