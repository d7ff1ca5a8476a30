/*
 * Editable wrapper for logging settings, combining its own debug-log flag with a nested system-log
 * section. The nested wrapper uses the same model's SystemLog object and forwards its Modified
 * event here, so a change in either part marks the whole section modified and makes the manager
 * send it. Both constructors subscribe the same handler.
 */
using System;

using Rallatro.Core;

namespace Rallatro.Administration
{
    public class SystemParametersLog
    {
        internal Models.SystemParametersLog Model { get; private set; }

        /// <summary>
        /// Признак того, что параметры были изменены
        /// </summary>
        public bool IsModified { get; private set; }

        public SystemParametersSystemLog SystemLogParameters { get; }

        internal SystemParametersLog(Models.SystemParametersLog logParametersModel)
        {
            if (logParametersModel == null)
            {
                throw new ArgumentNullException(nameof(logParametersModel));
            }

            Model = logParametersModel;

            // Wraps the model's SystemLog object; a null SystemLog is passed on as is to the
            // nested constructor.
            SystemLogParameters = new SystemParametersSystemLog(logParametersModel.SystemLog);
            SystemLogParameters.Modified += SystemLogParameters_Modified;
        }

        private void SystemLogParameters_Modified(object sender, EventArgs e)
        {
            SetModified();
        }

        public SystemParametersLog()
        {
            // Creates SystemLog as well, so the nested wrapper always receives an object when
            // built this way.
            Model = new Models.SystemParametersLog { SystemLog = new Models.SystemParametersSystemLog() };

            SystemLogParameters = new SystemParametersSystemLog(Model.SystemLog);
            SystemLogParameters.Modified += SystemLogParameters_Modified;
        }

        /// <summary>
        /// Вести расширенный лог
        /// </summary>
        public bool LogDebugMessages
        {
            get => Model.LogDebugMessages;

            set
            {
                SetModified();
                Model.LogDebugMessages = value;
            }
        }

        private void SetModified()
        {
            IsModified = true;
        }

        internal void SetUnmodified()
        {
            // Clears only this object's own flag.
            IsModified = false;
        }
    }
}
