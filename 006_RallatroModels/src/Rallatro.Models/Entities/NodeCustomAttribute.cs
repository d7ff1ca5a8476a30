using System.ComponentModel.DataAnnotations;

namespace Rallatro.Models
{
    public class NodeCustomAttribute
    {
        /// <summary>
        /// Maximum length for Value; no attribute in this class enforces it.
        /// </summary>
        public const int CustomAttributeMaxValueLength = 200;

        /// <summary>
        /// Идентификатор пользовательского свойства
        /// </summary>
        public int CustomAttributeId { get; set; }

        /// <summary>
        /// Идентификатор объекта учёта
        /// </summary>
        public int NodeId { get; set; }

        /// <summary>
        /// Код пользовательского свойства
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Значение свойства
        /// </summary>
        public string? Value { get; set; }

        /// <summary>
        /// Наименование пользовательского свойства
        /// </summary>
        public string? Title { get; set; }

        /// <summary>
        /// Needed explicitly, because declaring the two-argument constructor removes the implicit
        /// parameterless one.
        /// </summary>
        public NodeCustomAttribute()
        {
        }

        /// <summary>
        /// Sets only Code and Value; both ids stay 0 and Title stays null.
        /// </summary>
        public NodeCustomAttribute(string attributeCode, string? attributeValue)
        {
            Code = attributeCode;
            Value = attributeValue;
        }
    }
}
