/*
 * Validation attribute that passes only when the value is a SystemType other than None.
 */
using System.ComponentModel.DataAnnotations;
using Rallatro.Core;

namespace Rallatro.Models.Annotations
{
    /// <summary>
    /// Проверяет, что тип системы задан (не None).
    /// </summary>
    public class RequiredSystemTypeAttribute: ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (value is SystemType systemType)
            {
                if (systemType != SystemType.None)
                {
                    return ValidationResult.Success;
                }
                return new ValidationResult("SystemType must have not None value.");
            }

            // Null or any non-SystemType value ends here, so an unset nullable SystemType property
            // fails.
            return new ValidationResult("SystemType must be set.");
        }
    }
}
