/*
 * Holds one year of contract values for one data parameter, with a nullable figure for each
 * calendar month and a lookup by month number.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Rallatro.Data;
using Rallatro.Models.Annotations;

namespace Rallatro.Models
{
    [DocIgnore]
    public class MonthContractConsumption
    {
        /// <summary>
        /// The parameter is mapped to the DataParameterId column.
        /// </summary>
        [Column("DataParameterId")]
        public DataParameter ContractDataParameter { get; set; }

        /// <summary>
        /// Validation accepts years 2000 to 2200 inclusive.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Range(2000, 2200)]
        public int Year { get; set; }

        public float? Jan { get; set; }

        public float? Feb { get; set; }

        public float? Mar { get; set; }

        public float? Apr { get; set; }

        public float? May { get; set; }

        public float? Jun { get; set; }

        public float? Jul { get; set; }

        public float? Aug { get; set; }

        public float? Sep { get; set; }

        public float? Oct { get; set; }

        public float? Nov { get; set; }

        public float? Dec { get; set; }

        /// <summary>
        /// Maps month numbers 1 to 12 to the named properties, so 3 returns Mar and 12 returns Dec.
        /// Any other number, such as 0 or 13, throws ArgumentOutOfRangeException with that value
        /// attached. A null result means no value is set for that month; it does not mean zero.
        /// </summary>
        public float? GetMonthValue(int month)
        {
            switch (month)
            {
                case 1: return Jan;
                case 2: return Feb;
                case 3: return Mar;
                case 4: return Apr;
                case 5: return May;
                case 6: return Jun;
                case 7: return Jul;
                case 8: return Aug;
                case 9: return Sep;
                case 10: return Oct;
                case 11: return Nov;
                case 12: return Dec;
                default: throw new ArgumentOutOfRangeException(nameof(month), month, "Invalid month number");
            }
        }
    }
}
