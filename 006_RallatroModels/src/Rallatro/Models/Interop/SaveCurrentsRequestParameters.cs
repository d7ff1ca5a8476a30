/*
 * Holds current and total measurement arrays to save, both of the same element type and both
 * required by validation.
 */
using System.ComponentModel.DataAnnotations;
using Rallatro.Models.Annotations;

namespace Rallatro.Interop
{
    [DocIgnore]
    public class SaveCurrentsRequestParameters
    {
        /// <summary>
        /// Результат измерений.
        /// </summary>
        [Required]
        public MeasurePointPollDataObject[] Consumption { get; set; }

        /// <summary>
        /// Результат измерений итогов
        /// </summary>
        [Required]
        public MeasurePointPollDataObject[] Totals { get; set; }
    }
}
