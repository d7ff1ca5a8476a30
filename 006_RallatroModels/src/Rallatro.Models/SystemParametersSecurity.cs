/*
 * Holds the password policy and account security switches: minimum length, required character
 * classes, password storage and expiry periods in months, lockout on wrong passwords, profiler
 * visibility and elevation.
 */
using Rallatro.Models.Annotations;

namespace Rallatro.Models
{
    public class SystemParametersSecurity
    {
        /// <summary>
        /// No range attribute is applied to the length or month counts, so this model accepts any
        /// int, including zero or negative values.
        /// </summary>
        public int MinimumPasswordLength { get; set; }

        public bool PasswordMustContainNumbers { get; set; }

        public bool PasswordMustContainUppercaseLetters { get; set; }

        public bool PasswordMustContainLowercaseLetters { get; set; }

        public bool PasswordMustContainSpecialChars { get; set; }

        public int PasswordStorageMonths { get; set; }

        public int PasswordExpirationMonths { get; set; }

        public bool AllowViewProfiler { get; set; }

        /// <summary>
        /// Блокировать доступ, если пользователь ввел неправильный пароль более пяти раз
        /// </summary>
        public bool BlockAccountOnInvalidPassword { get; set; }

        public bool ElevationEnabled { get; set; }
    }
}
