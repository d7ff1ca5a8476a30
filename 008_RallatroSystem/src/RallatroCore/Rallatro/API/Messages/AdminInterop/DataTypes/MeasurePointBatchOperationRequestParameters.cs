using System;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Explicit values fix each member's number (3 and 4, with 1 and 2 unused here), so reordering
    /// the members does not change them. An unset Action is None, value 0.
    /// </summary>
    [RallatroSerializable]
    public class MeasurePointBatchOperationRequestParameters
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
            /// Обновить отчет
            /// </summary>
            UpdateMeasurePointReport = 3,

            /// <summary>
            /// Удалить отчет
            /// </summary>
            DeleteMeasurePointReport = 4
        }

        #endregion

        /// <summary>
        /// Тип действия в запросе
        /// </summary>
        public ActionType Action;
        
        /// <summary>
        /// Идентификатор точки учета
        /// </summary>
        public int MeasurePointId;

        /// <summary>
        /// Отчеты по точке учета
        /// </summary>
        public MeasurePointReport[] MeasurePointReports;
    }
}
