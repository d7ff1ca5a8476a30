using System;

namespace Rallatro.Administration
{
    /// <summary>
    /// Параметры обновления системы.
    /// </summary>
    public class SystemParametersUpdate
    {
        internal Models.SystemParametersUpdate Model { get; private set; }

        /// <summary>
        /// Признак того, что параметры были изменены
        /// </summary>
        public bool IsModified { get; private set; }

        internal SystemParametersUpdate(Models.SystemParametersUpdate model)
        {
            Model = model ?? throw new ArgumentNullException(nameof(model));
        }

        /// <summary>
        /// Режим резервного копирования базы данных перед обновлением
        /// </summary>
        public DataBaseBackupMode UpdaterDataBaseBackupMode
        {
            get => Model.UpdaterDataBaseBackupMode;
            set
            {
                IsModified = true;
                Model.UpdaterDataBaseBackupMode = value;
            }
        }

        internal void SetUnmodified()
        {
            IsModified = false;
        }
    }
}
