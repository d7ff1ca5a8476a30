/*
 * ParameterExpression pairs a data parameter with an expression string and a data type. Equality
 * and hashing use only DataParameter and Expression, so DataType does not affect them.
 * MeasurePointExpression inherits this equality, so its MeasurePointId is also ignored.
 */
using Rallatro.Core;
using Rallatro.Data;
using Rallatro.Models.Annotations;
using Rallatro.Utils;

namespace Rallatro.Models
{
    public class ParameterExpression
    {
        /// <summary>
        /// Выражение вычисления
        /// </summary>
        public DataParameter DataParameter { get; set; }

        /// <summary>
        /// Тип данных
        /// </summary>
        public DeviceDataType DataType { get; set; }

        /// <summary>
        /// Выражение
        /// </summary>
        public string Expression { get; set; }

        public override bool Equals(object obj)
        {
            // Both operands are typed as object here, so this is a reference comparison.
            if (this == obj)
                return true;

            if (obj == null)
                return false;

            var other = obj as ParameterExpression;
            if (other == null)
                return false;

            // DataType is not compared: two expressions that differ only in DataType are equal.
            return other.DataParameter == DataParameter && other.Expression == Expression;
        }

        public override int GetHashCode()
        {
            // With the seed 23 * 31 = 713, the hash is (713 + parameter hash) * 31 + expression
            // hash.
            return (unchecked(23 * 31) + DataParameter.GetHashCode()) * 31 + Expression.GetHashCode();
        }

        public override string ToString()
        {
            return DataParameter.GetShortDescription() + " = " + Expression;
        }
    }

    [DocIgnore]
    public class MeasurePointExpression : ParameterExpression
    {
        /// <summary>
        /// Идентификатор точки учета
        /// </summary>
        public int MeasurePointId { get; set; }
    }
}
