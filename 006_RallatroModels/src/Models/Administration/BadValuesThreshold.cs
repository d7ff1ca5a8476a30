using Rallatro.Data;
using Rallatro.Models.Annotations;
using System.ComponentModel.DataAnnotations;

namespace Rallatro.Models
{
    /// <summary>
    /// Пороговые значения параметра.
    /// </summary>
    [DocIgnore]
    public class BadValuesThreshold
    {
        /// <summary>
        /// Параметр системы учета.
        /// </summary>
        public DataParameter DataParameter { get; set; }
        /// <summary>
        /// Нижний порог
        /// </summary>
        public double? Low { get; set; }
        /// <summary>
        /// Верхний порог
        /// </summary>
        public double? High { get; set; }

        /// <summary>
        /// Equality looks only at DataParameter. Two thresholds for the same parameter are equal
        /// whatever Low and High hold, so a set or dictionary keeps one entry per parameter.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is BadValuesThreshold))
                return false;

            return DataParameter == ((BadValuesThreshold)obj).DataParameter;
        }

        /// <summary>
        /// The hash must keep using only DataParameter, or it stops agreeing with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return DataParameter.GetHashCode();
        }
    }
}
