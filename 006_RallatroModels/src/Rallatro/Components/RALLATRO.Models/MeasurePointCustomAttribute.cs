using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Rallatro.Core;

namespace Rallatro.Models
{
    /// <summary>
    /// Определяет значения для атрибутов пользователя в списке атрибутов объекта учета.
    /// </summary>
    public class MeasurePointCustomAttribute
    {
        /// <summary>
        /// Maximum attribute value length. No attribute in this class applies it.
        /// </summary>
        public const int CustomAttributeMaxValueLength = 200;

        /// <summary>
        /// Значение идентификатора.
        /// </summary>
        public int AttributeId { get; set; }

        /// <summary>
        /// Значение идентификатора объекта учета.
        /// </summary>
        public int MeasurePointId { get; set; }

        /// <summary>
        /// Код атрибута
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Значение атрибута.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Название атрибута
        /// </summary>
        public string Name { get; set; }
       
          
        /// <summary>
        /// Leaves every member at its default: both ids are 0 and the strings are null.
        /// </summary>
        public MeasurePointCustomAttribute()
        {

        }

        /// <summary>
        /// Sets only Code and Value. AttributeId and MeasurePointId stay 0, and Name stays null.
        /// </summary>
        public MeasurePointCustomAttribute(string attributeCode, string attributeValue)
        {
            this.Code = attributeCode;
            this.Value = attributeValue;
        }

        /// <summary>
        /// Returns Value only, which may be null.
        /// </summary>
        public override string ToString()
        {
            return this.Value;
        }
    }
}
