/*
 * Editable wrapper for security settings: password storage and expiry periods, profiler access,
 * account blocking, elevation and password complexity. The simple settings write straight into the
 * private model, while the complexity values live in a separate AccountsPasswordComplexity object
 * built from the same model. That object's Modified event sets this section's flag, and its values
 * are copied back into the model only when GetParameters is called, which the manager does when
 * saving.
 */
using System;

using Rallatro.Core;
using Rallatro.Models;

namespace Rallatro.Administration
{
    public class SystemParametersSecurity
    {
        /// <summary>
        /// Private, so the only way out is GetParameters, which brings the complexity values into
        /// the model before handing it over.
        /// </summary>
        private readonly Models.SystemParametersSecurity Model;

        /// <summary>
        /// Признак того, что параметры были изменены
        /// </summary>
        public bool IsModified { get; private set; }

        public AccountsPasswordComplexity PasswordComplexity { get; }

        /// <summary>
        /// Хранить пароли пользователей (в месяцах)
        /// </summary>
        public int PasswordStorageMonth
        {
            // Exposed as PasswordStorageMonth but backed by PasswordStorageMonths.
            get => Model.PasswordStorageMonths;

            set
            {
                Model.PasswordStorageMonths = value;
                SetModified();
            }
        }

        /// <summary>
        /// Срок действия пароля (в месяцах)
        /// </summary>
        public int PasswordExpirationMonths
        {
            get => Model.PasswordExpirationMonths;

            set
            {
                Model.PasswordExpirationMonths = value;
                SetModified();
            }
        }

        /// <summary>
        /// Разрешить доступ пользователям к окну "Анализатор Windows сеансов RALLATRO Server" через меню "Сервер"
        /// </summary>
        public bool AllowViewProfiler
        {
            get => Model.AllowViewProfiler;

            set
            {
                Model.AllowViewProfiler = value;
                SetModified();
            }
        }

        public bool BlockAccountOnInvalidPassword
        {
            get => Model.BlockAccountOnInvalidPassword;

            set
            {
                Model.BlockAccountOnInvalidPassword = value;
                SetModified();
            }
        }

        public bool RequireElevation
        {
            // Published as RequireElevation while stored in the model's ElevationEnabled field.
            get => Model.ElevationEnabled;

            set
            {
                Model.ElevationEnabled = value;
                SetModified();
            }
        }

        internal SystemParametersSecurity(Models.SystemParametersSecurity securityParametersModel)
        {
            Model = securityParametersModel ?? throw new ArgumentNullException(nameof(securityParametersModel));

            // Built from the same model this section wraps; later edits to it stay in the
            // complexity object until SavePasswordParameters copies them back.
            PasswordComplexity = new AccountsPasswordComplexity(securityParametersModel);
            PasswordComplexity.Modified += PasswordComplexity_Modified;
        }

        private void PasswordComplexity_Modified(object sender, EventArgs e)
        {
            SetModified();
        }

        private void SetModified()
        {
            IsModified = true;
        }

        internal void SetUnmodified()
        {
            IsModified = false;
        }

        internal Models.SystemParametersSecurity GetParameters()
        {
            SavePasswordParameters();
            return Model;
        }

        /// <summary>
        /// Copies five complexity values into the model, overwriting whatever it held; without this
        /// step, complexity edits would not be sent.
        /// </summary>
        private void SavePasswordParameters()
        {
            Model.MinimumPasswordLength = PasswordComplexity.MinimumPasswordLength;
            Model.PasswordMustContainLowercaseLetters = PasswordComplexity.PasswordMustContainLowercaseLetters;
            Model.PasswordMustContainNumbers = PasswordComplexity.PasswordMustContainNumbers;
            Model.PasswordMustContainSpecialChars = PasswordComplexity.PasswordMustContainSpecialChars;
            Model.PasswordMustContainUppercaseLetters = PasswordComplexity.PasswordMustContainUppercaseLetters;
        }
    }
}
