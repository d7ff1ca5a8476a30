/*
 * Validation attribute that passes only when the value is a DeviceDataType contained in the
 * constructor arguments.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Rallatro.Data;

namespace Rallatro.Models.Annotations
{
    public class DeviceDataTypesAttribute: ValidationAttribute
    {
        private readonly DeviceDataType[] _values;

        public DeviceDataTypesAttribute(params DeviceDataType[] values)
        {
            _values = values;
        }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (value is DeviceDataType dataType)
            {
                // With no arguments the list is empty and every DeviceDataType fails.
                if (!_values.Any(x => x == dataType))
                {
                    return new ValidationResult($"Device data type is out of defined range ({dataType}).");
                }
                return ValidationResult.Success;
            }

            // Any other value, including null, fails here, so a property left unset is rejected
            // too.
            return new ValidationResult("Value must be DeviceDataType");
        }
    }
}
