using System.ComponentModel.DataAnnotations;
using System.Text;
using System.Collections.Generic;

using Rallatro.Models.Annotations;
using Rallatro.Core;

namespace Rallatro.Models
{
    /// <summary>
    /// Excluded from generated documentation by DocIgnore.
    /// </summary>
    [DocIgnore]
    public class EquipmentModelModification
    {
        public int Id { get; set; }

        /// <summary>
        /// Wraps the current Id in a typed identifier. A new identifier is built on each call, so
        /// an Id changed afterwards is not reflected in one already returned.
        /// </summary>
        public EntityIdentifier<EquipmentModelModification> GetId()
        {
            return new EntityIdentifier<EquipmentModelModification>(Id);
        }
        public int EquipmentModelId { get; set; }
        public bool IsSystem { get; set; } = false;
        /// <summary>
        /// PrecisionClass is limited to 4 characters. It starts as an empty string, which ToString
        /// relies on when reading its Length.
        /// </summary>
        [StringLength(4)]
        public string PrecisionClass { get; set; } = string.Empty;
        /// <summary>
        /// Номинальная статическая характеристика
        /// </summary>
        public string NominalStaticCharacteristic { get; set; } = string.Empty;
        public string Title { get; set; } = string.Empty;
        public string Comment { get; set; } = string.Empty;
        public short NominalDiameter { get; set; }
        /// <summary>
        /// Предел допускаемой относительной погрешности для класса точности (если класс точности не назначен, 
        /// то следует занести соответствующее значение)
        /// </summary>
        public float RelativeError { get; set; }
        /// <summary>
        ///  Нижний предел измерений температур, °С
        /// </summary>
        public float TempSensorMin { get; set; }
        /// <summary>
        ///  Верхний предел измерений температур, °С
        /// </summary>
        public float TempSensorMax { get; set; }
        /// <summary>
        ///  Нижний предел измерений на входе/выходе трубопровода, кгс/см2 
        /// </summary>
        public float PressSensorMin { get; set; }
        /// <summary>
        ///  Верхний предел измерений на входе/выходе трубопровода, кгс/см2  
        /// </summary>
        public float PressSensorMax { get; set; }
        /// <summary>
        ///  Нижний предел измерений расхода (скорости потока), м3/ч 
        /// </summary>
        public float FlowSensorMin { get; set; }
        /// <summary>
        ///  Верхний предел измерений расхода или максимальный поток, м3/ч 
        /// </summary>
        public float FlowSensorMax { get; set; }
        /// <summary>
        /// Измерительная длина;
        /// </summary>
        public float MeasureLength { get; set; }
        /// <summary>
        /// Коэффициент трансформации
        /// </summary>
        public float TransformationRatio { get; set; }
        /// <summary>
        ///  Нижний предел измерений перепада давления, кгс/см2
        /// </summary>
        public float PressDropSensorMin { get; set; }
        /// <summary>
        ///  Верхний предел измерений перепада давлений, кгс/см2
        /// </summary>
        public float PressDropSensorMax { get; set; }

        /// <summary>
        /// Builds a one-line description. Non-empty parts are joined by single spaces, followed by
        /// the measurement limits. For example, Title "X", diameter 50, class "1", an empty comment
        /// and flow 0.5 to 10 give "X ДУ-50 1 V: 0.5-10 м³/час". A zero diameter is left out.
        /// </summary>
        public override string ToString()
        {
            StringBuilder s = new StringBuilder();
            if (!string.IsNullOrEmpty(Title))
                s.Append(Title);
            if (NominalDiameter != 0)
            {
                if (s.Length != 0)
                    s.Append(" ");
                s.AppendFormat("ДУ-{0}", NominalDiameter);
            }
            if (PrecisionClass.Length != 0)
            {
                if (s.Length != 0)
                    s.Append(' ');
                s.AppendFormat("{0}", PrecisionClass);
            }
            if (Comment.Length != 0)
            {
                if (s.Length != 0)
                    s.Append(' ');
                s.Append(Comment);
            }
            if (s.Length != 0)
                s.Append(' ');

            s.Append(string.Join(", ", GetLimitsParametersList()));

            return s.ToString();
        }

        /// <summary>
        /// Returns each range only when at least one of its bounds is non-zero, so a range of 0 to
        /// 5 is still listed. Numbers are formatted with the current culture.
        /// </summary>
        IEnumerable<string> GetLimitsParametersList()
        {
            if (FlowSensorMin != 0 || FlowSensorMax != 0)
                yield return string.Format("V: {0}-{1} м³/час", FlowSensorMin, FlowSensorMax);

            if (TempSensorMin != 0 || TempSensorMax != 0)
                yield return string.Format("T: {0}-{1} °C", TempSensorMin, TempSensorMax);

            if (PressSensorMin != 0 || PressSensorMax != 0)
                yield return string.Format("P: {0}-{1} ат", PressSensorMin, PressSensorMax);

            if (PressDropSensorMin != 0 || PressDropSensorMax != 0)
                yield return string.Format("ΔP: {0}-{1} ат", PressDropSensorMin, PressDropSensorMax);

            if (TransformationRatio != 0)
                yield return string.Format("КТ: {0}", TransformationRatio);
        }
    }
}
