/*
 * Pairs an attribute Code, marked Required and set through the sole constructor, with an optional
 * Value that stays null unless assigned.
 */
using System.ComponentModel.DataAnnotations;

namespace Rallatro.Interop
{
    public class SetMeasurePointAttributesRequest
    {
        public SetMeasurePointAttributesRequest(string code)
        {
            this.Code = code;
        }
        /// <summary>
        /// Атрибут.
        /// </summary>
        [Required]
        public string Code { get; set; }
        /// <summary>
        /// Значение атрибута.
        /// </summary>
        public string Value { get; set; }
    }
}
