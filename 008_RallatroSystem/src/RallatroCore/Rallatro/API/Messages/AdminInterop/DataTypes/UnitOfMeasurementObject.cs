using Rallatro.Data;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Объект, описывающий параметры единиц измерения
    /// </summary>
    [RallatroSerializable]
    public class UnitOfMeasurementObject
    {
        /// <summary>
        /// Измеряемый параметр
        /// </summary>
        public MeasuredParameter MeasuredParam;

        /// <summary>
        /// Единица измерения
        /// </summary>
        public Unit Unit;
    }
}
