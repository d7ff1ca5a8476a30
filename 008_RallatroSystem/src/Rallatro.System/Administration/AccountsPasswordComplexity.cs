/*
 * Holds the account password rules, a minimum length and four flags for required character kinds,
 * copied from a security parameters model when the object is built. Every setter raises the
 * internal Modified event so that an owner in the same assembly learns of an edit. The class keeps
 * no modified flag of its own. It stores no reference to the model, so later edits here do not
 * reach the object passed to the constructor.
 */
namespace Rallatro.Administration
{
    using System;
    using Rallatro.Models;

    public class AccountsPasswordComplexity
    {
        private int minimumPasswordLength;
        public int MinimumPasswordLength
        {
            get
            {
                return this.minimumPasswordLength;
            }
            set
            {
                // The event fires before the field is written, so a handler that reads this
                // property still sees the old length. It also fires when the new value equals the
                // old one.
                this.Modified?.Invoke(this, EventArgs.Empty);
                this.minimumPasswordLength = value;
            }
        }

        private bool passwordMustContainNumbers;
        public bool PasswordMustContainNumbers
        {
            get
            {
                return this.passwordMustContainNumbers;
            }
            set
            {
                this.Modified?.Invoke(this, EventArgs.Empty);
                this.passwordMustContainNumbers = value;
            }
        }

        private bool passwordMustContainUppercaseLetters;
        public bool PasswordMustContainUppercaseLetters
        {
            get
            {
                return this.passwordMustContainUppercaseLetters;
            }
            set
            {
                this.Modified?.Invoke(this, EventArgs.Empty);
                this.passwordMustContainUppercaseLetters = value;
            }
        }

        private bool passwordMustContainLowercaseLetters;
        public bool PasswordMustContainLowercaseLetters
        {
            get
            {
                return this.passwordMustContainLowercaseLetters;
            }
            set
            {
                this.Modified?.Invoke(this, EventArgs.Empty);
                this.passwordMustContainLowercaseLetters = value;
            }
        }

        private bool passwordMustContainSpecialChars;
        public bool PasswordMustContainSpecialChars
        {
            get
            {
                return this.passwordMustContainSpecialChars;
            }
            set
            {
                this.Modified?.Invoke(this, EventArgs.Empty);
                this.passwordMustContainSpecialChars = value;
            }
        }

        /// <summary>
        /// Raised by each setter with empty arguments, with this instance as the sender.
        /// </summary>
        internal event EventHandler<EventArgs> Modified;

        internal AccountsPasswordComplexity(Models.SystemParametersSecurity securityParametersModel)
        {
            if (securityParametersModel == null) throw new ArgumentNullException(nameof(securityParametersModel));
            // Assigning through the properties here goes through the Modified invocation, but no
            // handler can be attached while the constructor runs, so the null-conditional call
            // skips it.
            MinimumPasswordLength = securityParametersModel.MinimumPasswordLength;
            PasswordMustContainLowercaseLetters = securityParametersModel.PasswordMustContainLowercaseLetters;
            PasswordMustContainNumbers = securityParametersModel.PasswordMustContainNumbers;
            PasswordMustContainSpecialChars = securityParametersModel.PasswordMustContainSpecialChars;
            PasswordMustContainUppercaseLetters = securityParametersModel.PasswordMustContainUppercaseLetters;
        }
    }

}
