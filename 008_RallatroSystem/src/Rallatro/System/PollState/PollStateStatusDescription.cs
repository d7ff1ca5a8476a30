namespace Rallatro.Data.PollState
{
    /// <summary>
    /// Содержит описания состояний опроса.
    /// </summary>
    public static class PollStateStatusDescription
    {
        #region Properties

        /// <summary>
        /// Возвращает описание состояния опроса, когда все данные есть в базе.
        /// </summary>
        public static string AllData { get { return "Есть все данные"; } }

        /// <summary>
        /// Возвращает описание состояния опроса, когда отключен автоопрос и вычисляемые отсутствуют.
        /// </summary>
        public static string AutoPollDisabled { get { return "Отключен автоопрос"; } }

        /// <summary>
        /// Возвращает описание состояния опроса, когда в прибор заведен не весь диапазон.
        /// </summary>
        public static string NotAllData { get { return "Есть не все данные"; } }

        /// <summary>
        /// Возвращает описание состояния опроса, когда в прибор заведены данные, но в УК их нет.
        /// </summary>
        public static string DataMissingInDivece { get { return "Данные отсутствуют в приборе"; } }

        #endregion
    }
}
