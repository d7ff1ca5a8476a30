using Rallatro.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Параметры сообщения о появлении данных о последнем потреблении
    /// </summary>
    [RallatroSerializable]
    public class CurrentConsumptionDataReadNotifyParams
    {
        /// <summary>
        /// Identifies the measure point that the Consumption record below belongs to.
        /// </summary>
        public int MeasurePointId;
        public ConsumptionRecordObject Consumption;
    }
}
