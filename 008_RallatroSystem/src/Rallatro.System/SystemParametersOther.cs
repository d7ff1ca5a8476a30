/*
 * Editable wrapper for miscellaneous settings: allowed file extensions for object schemes, saving
 * generated reports, and a base address. Each setter writes through to the model and marks the
 * section modified so the manager includes it on save, and SetUnmodified clears the flag. The
 * internal constructor rejects a null model, while the public one starts from an empty model.
 */
using System;

namespace Rallatro.Administration
{
    public class SystemParametersOther
    {
        internal Models.SystemParametersOther Model { get; private set; }

        /// <summary>
        /// Признак того, что параметры были изменены
        /// </summary>
        public bool IsModified { get; private set; }

        internal SystemParametersOther(Models.SystemParametersOther otherParametersModel)
        {
            if (otherParametersModel == null)
            {
                throw new ArgumentNullException(nameof(otherParametersModel));
            }

            Model = otherParametersModel;
        }

        public SystemParametersOther()
        {
            Model = new Models.SystemParametersOther();
        }

        /// <summary>
        /// Расширения разрешенных для использования в диалоге "Схема объекта"
        /// </summary>
        public string AllowedNodeFileExtensions
        {
            // Kept as a single string; no splitting or checking of extensions happens here.
            get => Model.AllowedNodeFileExtensions;

            set
            {
                SetModified();
                Model.AllowedNodeFileExtensions = value;
            }
        }

        /// <summary>
        /// Сохранять сгенерированные отчеты в БД
        /// </summary>
        public bool SaveGeneratedReportToDataBase
        {
            get => Model.SaveGeneratedReportToDataBase;

            set
            {
                SetModified();
                Model.SaveGeneratedReportToDataBase = value;
            }
        }

        public string BaseAddress
        {
            get => Model.BaseAddress;

            set
            {
                // Stored as given, with no format check.
                Model.BaseAddress = value;
                SetModified();
            }
        }

        private void SetModified()
        {
            IsModified = true;
        }

        internal void SetUnmodified()
        {
            IsModified = false;
        }
    }
}
