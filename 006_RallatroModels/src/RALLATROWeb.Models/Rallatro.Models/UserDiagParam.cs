/*
 * User-defined diagnostic rule. It combines an expression, the seasons and data types it applies
 * to, a long and a short message, an enabled flag and an incident importance. Validation requires
 * the expression and both messages, with the long message limited to 500 characters and the short
 * one to 100, while the expression has no length limit. The copy constructor duplicates every
 * property.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Rallatro.Core;
using Rallatro.Data;
using Rallatro.Diag;
using Rallatro.Models.Annotations;

namespace Rallatro.Models
{
    [DocIgnore]
    public class UserDiagParam
    {
        public int Id { get; set; }

        [Required] 
        public string Expression { get; set; }

        public Season Seasons { get; set; }

        public DeviceDataType DataTypes { get; set; }

        [StringLength(500)]
        [Required]
        public string Message { get; set; }

        [StringLength(100)]
        [Required]
        public string ShortMessage { get; set; }

        public bool Enabled { get; set; }

        public IncidentImportance Importance { get; set; }

        /// <summary>
        /// Declared explicitly because adding the copy constructor removes the implicit
        /// parameterless one.
        /// </summary>
        public UserDiagParam()
        { }

        public UserDiagParam(UserDiagParam other)
        {
            // The check runs before any assignment, so a null argument leaves the new object
            // untouched and raises ArgumentNullException instead of NullReferenceException.
            if(other == null)
            { throw new ArgumentNullException(nameof(other)); }

            Id = other.Id;
            Expression = other.Expression;
            Seasons = other.Seasons;
            DataTypes = other.DataTypes;
            Message = other.Message;
            ShortMessage = other.ShortMessage;
            Enabled = other.Enabled;
            Importance = other.Importance;
        }
    }
}
