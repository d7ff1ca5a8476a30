using Rallatro.Data;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Параметры запроса об удалении значений интеграторов
    /// </summary>
    [RallatroSerializable]
    public class DeleteTotalsDataRequestParams
    {
        /// <summary>
        /// Идентификатор точки учета
        /// </summary>
        public int MeasurePointId;

        /// <summary>
        /// Интервалы дат, в которых нужно удалить значения интеграторов
        /// </summary>
        public DateIntervalObject[] DeleteIntervals;
    }
}
