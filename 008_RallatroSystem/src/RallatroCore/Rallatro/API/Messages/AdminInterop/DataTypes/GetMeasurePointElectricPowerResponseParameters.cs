using Rallatro.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Pp, Pn, Qp and Qn are nullable in every record, so any of them may be absent.
    /// </summary>
    [RallatroSerializable]
    public class GetMeasurePointElectricPowerResponseParameters
    {
        /// <summary>
        /// Объект с данными по электроэнергии
        /// </summary>
        public ElectricPowerRecordObject[] ElectricPower;
    }
}
