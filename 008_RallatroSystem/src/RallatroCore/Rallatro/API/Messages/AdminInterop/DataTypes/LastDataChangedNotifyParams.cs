using Rallatro.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Параметры сообщения о появлении последних данных
    /// </summary>
    [RallatroSerializable]
    public class LastDataChangedNotifyParams
    {
        /// <summary>
        /// Consumption and Totals below both belong to this one measure point.
        /// </summary>
        public int MeasurePointId;
        public LastConsumptionRecordObject Consumption;
        public LastTotalsRecordObject Totals;
        public float ElectricMultiplier;
    }
}
