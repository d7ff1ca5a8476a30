/*
 * Describes one contact signal by a number from 0 to 31, a required title and an optional
 * description.
 */
using System.ComponentModel.DataAnnotations;

namespace Rallatro.Models
{
    public class SignalDescription
    {
        [Range(0, 31)]
        public int ContactNumber { get; set; }
        [Required]
        public string Title { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Leaves Description null.
        /// </summary>
        public SignalDescription(int contactNumber, string title)
        {
            ContactNumber = contactNumber;
            Title = title;
        }
    }
}
