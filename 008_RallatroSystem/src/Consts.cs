namespace Rallatro.Common
{
    /// <summary>
    /// Часто выводимые сообщения.
    /// </summary>
    public static class Consts
    {
        /// <summary>
        /// Обращение в тех.поддержку.
        /// </summary>
        public const string CallSupportMessage = "Обратитесь к разработчикам ЛЭРС УЧЕТ (www.rallatro.example).";

        /// <summary>
        /// Обращение в администратору.
        /// </summary>
        public const string CallAdmin = "Обратитесь к администратору ЛЭРС УЧЕТ.";
    }
}
