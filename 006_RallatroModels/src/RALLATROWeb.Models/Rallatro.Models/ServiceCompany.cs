/*
 * Entity for the ServiceCompany table. Validation requires a non-empty title of 1 to 200
 * characters, and limits the phone to 200 characters, the license number to 100 and the comment to
 * 1000. The optional strings default to empty, so they are never null on a new instance. The
 * serviceman account list is not stored in the table and starts as an empty array.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Rallatro.Core;

namespace Rallatro.Models
{
    [Table("ServiceCompany")]
    public class ServiceCompany : IUniqueObject
    {
        public const int MaxTitleLength = 200;
        public const int MaxPhoneLength = 200;
        public const int MaxLicenseNumberLength = 100;
        public const int MaxCommentLength = 1000;

        public int Id { get; set; }

        [Required(AllowEmptyStrings = false)]
        [StringLength(MaxTitleLength, MinimumLength = 1)]
        public string Title { get; set; }

        [StringLength(MaxPhoneLength)]
        public string Phone { get; set; } = string.Empty;

        [StringLength(MaxLicenseNumberLength)]
        public string LicenseNumber { get; set; } = string.Empty;

        [StringLength(MaxCommentLength)]
        public string Comment { get; set; } = string.Empty;

        /// <summary>
        /// Defaults to an empty array rather than null, so callers can enumerate it without a null
        /// check.
        /// </summary>
        [NotMapped]
        public PublicAccount[] ServicemanAccountList { get; set; } = new PublicAccount[0];

        /// <summary>
        /// Returns the string representation of the value of this instance.
        /// </summary>
        /// <returns>A string representation.</returns>
        public override string ToString()
        {
            // Returns Title, which is null on a new instance until Title is set.
            return Title;
        }
    }
}
