using Rallatro.Data;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Параметры запроса об удалении данных об архивном потреблении
    /// </summary>
    [RallatroSerializable]
    public class DeleteConsumptionDataRequestParams
    {
        /// <summary>
        /// Идентификатор точки учета
        /// </summary>
        public int MeasurePointId;

        /// <summary>
        /// Тип данных
        /// </summary>
        public DeviceDataType DataType;

        /// <summary>
        /// Интервалы дат, в которых нужно удалить значения архивов
        /// </summary>
        public DateIntervalObject[] DeleteIntervals;
    }
}
