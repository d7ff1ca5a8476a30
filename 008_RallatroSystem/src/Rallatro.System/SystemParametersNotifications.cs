using System;

namespace Rallatro.Administration
{
    /// <summary>
    /// Edit wrapper over the notification lead times, and every setter marks the section modified.
    /// </summary>
    public class SystemParametersNotifications
    {
        internal Models.SystemParametersNotifications Model { get; private set; }

        /// <summary>
        /// Признак того, что параметры были изменены
        /// </summary>
        public bool IsModified { get; private set; }

        internal SystemParametersNotifications(Models.SystemParametersNotifications notificationsParametersModel)
        {
            if (notificationsParametersModel == null)
            {
                throw new ArgumentNullException(nameof(notificationsParametersModel));
            }

            Model = notificationsParametersModel;
        }

        /// <summary>
        /// Starts from an empty model instead of one supplied by the caller.
        /// </summary>
        public SystemParametersNotifications()
        {
            Model = new Models.SystemParametersNotifications();
        }

        /// <summary>
        /// За сколько дней предупреждать о необходимости калибровки
        /// </summary>
        public short CalibrationNotifyDayCount
        {
            get => Model.CalibrationNotifyDayCount;

            set
            {
                SetModified();
                Model.CalibrationNotifyDayCount = value;
            }
        }

        /// <summary>
        /// За сколько дней предупреждать о необходимости снятия данных с объекта
        /// </summary>
        public byte JobDueDateNotifyDayCount
        {
            // Stored as a byte, so this lead time is limited to 0–255 days, while the other two
            // counts are short.
            get => Model.JobDueDateNotifyDayCount;

            set
            {
                SetModified();
                Model.JobDueDateNotifyDayCount = value;
            }
        }

        /// <summary>
        /// За сколько дней предупреждать об истечении срока допуска
        /// </summary>
        public short AdmissionDateNotifyDayCount
        {
            get => Model.AdmissionDateNotifyDayCount;

            set
            {
                SetModified();
                Model.AdmissionDateNotifyDayCount = value;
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
