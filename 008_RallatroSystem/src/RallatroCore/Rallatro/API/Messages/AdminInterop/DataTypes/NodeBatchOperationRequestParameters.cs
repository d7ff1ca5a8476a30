using Rallatro.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Action values 1 and 2 are fixed explicitly, while
    /// MeasurePointBatchOperationRequestParameters uses 3 and 4 for its report actions. An unset
    /// Action is None, value 0.
    /// </summary>
    [RallatroSerializable]
    public class NodeBatchOperationRequestParameters
    {
        #region Типы действий

        /// <summary>
        /// Тип действия в запросе
        /// </summary>
        public enum ActionType
        {
            /// <summary>
            /// Ничего не делать
            /// </summary>
            None = 0,

            /// <summary>
            /// Обновить отчет для Объекта учета
            /// </summary>
            UpdateNodeReport = 1,

            /// <summary>
            /// Удалить отчет из Объекта учета
            /// </summary>
            DeleteNodeReport = 2
        }

        #endregion

        /// <summary>
        /// Тип действия в запросе
        /// </summary>
        public ActionType Action;

        /// <summary>
        /// Идентификатор Объекта учета
        /// </summary>
        public int NodeId;

        /// <summary>
        /// Отчеты, назначенные Объекту учета
        /// </summary>
        public NodeReportObject[] NodeReports;
    }
}
