using System;

namespace Rallatro.Interop
{
    /// <summary>
    /// Описание сообщения об ошибке из веб приложения.
    /// </summary>
    public class WebBugReport
    {
        /// <summary>
        /// Информация о стеке вызовов.
        /// </summary>
        public string StackTrace { get; set; }
        /// <summary>
        /// Тип исключения.
        /// </summary>
        public string ExceptionType { get; set; }
        /// <summary>
        /// Сообщение исключения.
        /// </summary>
        public string Message { get; set; }
        /// <summary>
        /// Полная информация об исключении.
        /// </summary>
        public string FullInfo { get; set; }
        /// <summary>
        /// Адрес веб приложения, в котором возникло исключение.
        /// </summary>
        public string Url { get; set; }
        /// <summary>
        /// Информация о браузере, в котором возникло исключение.
        /// </summary>
        public string UserAgent { get; set; }
        /// <summary>
        /// Версия системы.
        /// </summary>
        public string Version { get; set; }
        /// <summary>
        /// Снимок экрана, сделанный в момент исключения.
        /// </summary>
        public string ScreenShot { get; set; }
    }
}
