/*
 * Validation attribute that fails only for an int value of zero or less.
 */
using System.ComponentModel.DataAnnotations;

namespace Rallatro.Models.Annotations
{
    /// <summary>
    /// Проверяет правильность значения идентификатора сущности.
    /// </summary>
    public class EntityIdAttribute : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            // Null and non-int values pass; a nullable int with a value boxes to int, so 0 fails.
            if (value is int nullableId && nullableId <= 0)
            {
                return new ValidationResult("Identifier must be greater than zero.");
            }

            return ValidationResult.Success;
        }
    }
}
