namespace Rallatro.Administration
{
    using System;

    /// <summary>
    /// Обслуживание базы данных
    /// </summary>
    public class SystemParametersDatabaseMaintenance
    {
        internal Rallatro.Models.SystemParametersDatabaseMaintenance Model { get; private set; }
        public bool IsModified { get; private set; }

        internal SystemParametersDatabaseMaintenance(Rallatro.Models.SystemParametersDatabaseMaintenance dataBaseMaintenanceParametersModel)
        {
            // The null check runs before the model's ConsumptionData and TotalsData are read
            // below. A null model therefore gives ArgumentNullException, not
            // NullReferenceException.
            Model = dataBaseMaintenanceParametersModel ?? throw new ArgumentNullException(nameof(dataBaseMaintenanceParametersModel));
            this.ConsumptionData = new SystemParametersStorageDataTime(dataBaseMaintenanceParametersModel.ConsumptionData);
            this.TotalsData = new SystemParametersStorageDataTime(dataBaseMaintenanceParametersModel.TotalsData);
            // Subscribes only after both child objects exist, because the subscription
            // dereferences them.
            SubscribeNotifyDataEvent();
            
        }

        /// <summary>
        /// Creates a new default model, with the child storage settings created separately from it.
        /// </summary>
        public SystemParametersDatabaseMaintenance()
        {
            this.Model = new Models.SystemParametersDatabaseMaintenance();
            this.ConsumptionData = new SystemParametersStorageDataTime();
            this.TotalsData = new SystemParametersStorageDataTime();
            SubscribeNotifyDataEvent();
        }

        /// <summary>
        /// Подписывается на изменения параметров хранения данных
        /// </summary>
        public void SubscribeNotifyDataEvent()
        {
            // Both children share one handler, so a change in either marks this whole section
            // modified. Calling this method again attaches the handler twice; because it only sets
            // a flag, the result is the same.
            ConsumptionData.Modified += ConsumptionData_Modified;
            TotalsData.Modified += ConsumptionData_Modified;
        }

        /// <summary>
        /// Handles events from both ConsumptionData and TotalsData.
        /// </summary>
        private void ConsumptionData_Modified(object sender, EventArgs e)
        {
            this.SetModified();
        }

        /// <summary>
        /// Время хранения журнала опроса, в днях.
        /// </summary>
        public Int16 PollLogStorageTime
        {
            // Int16, so up to 32767 days. The byte settings further down stop at 255 days.
            get => this.Model.PollLogStorageTime;
            set
            {
                this.SetModified(); this.Model.PollLogStorageTime = value;
            }
        }

        /// <summary>
        /// Время хранения системного журнала, в днях
        /// </summary>
        public Int16 SystemLogStorageTime
        {
            get => this.Model.SystemLogStorageTime;
            set
            {
                this.SetModified();
                this.Model.SystemLogStorageTime = value;
            }
        }

        /// <summary>
        /// Время хранения журнала сеансов, в днях
        /// </summary>
        public Int16 UserSessionLogStorageTime
        {
            get => this.Model.UserSessionLogStorageTime;
            set
            {
                this.SetModified();
                this.Model.UserSessionLogStorageTime = value;
            }
        }

        /// <summary>
        /// Время хранения журнала аккаунтов, в днях
        /// </summary>
        public Int16 AccountLogStorageTime
        {
            get => this.Model.AccountLogStorageTime;
            set
            {
                this.SetModified();
                this.Model.AccountLogStorageTime = value;
            }
        }

        /// <summary>
        /// Время хранения журнала отправки сообщений, в днях
        /// </summary>
        public Int16 EmailLogStorageTime
        {
            get => this.Model.EmailLogStorageTime;
            set
            {
                this.SetModified();
                this.Model.EmailLogStorageTime = value;
            }
        }

        /// <summary>
        /// Время хранения журнала GPRS-сеансов, в днях
        /// </summary>
        public Int16 StorageTimeGprsSessions
        {
            get => this.Model.StorageTimeGprsSessions;
            set
            {
                this.SetModified();
                this.Model.StorageTimeGprsSessions = value;
            }
        }

        /// <summary>
        /// Параметры хранения данных потребления
        /// </summary>
        public SystemParametersStorageDataTime ConsumptionData { get; }

        /// <summary>
        /// Параметры хранения итоговых данных
        /// </summary>
        public SystemParametersStorageDataTime TotalsData { get; }

        /// <summary>
        /// Время хранения конфигурационных параметров устройств, в днях
        /// </summary>
        public Byte StorageTimeDeviceConfig
        {
            // A byte, so at most 255 days.
            get => this.Model.StorageTimeDeviceConfig;
            set
            {
                this.SetModified();
                this.Model.StorageTimeDeviceConfig = value;
            }
        }

        /// <summary>
        /// Время хранения событий устройств, в днях
        /// </summary>
        public Byte StorageTimeDeviceEvent
        {
            get => this.Model.StorageTimeDeviceEvent;
            set
            {
                this.SetModified();
                this.Model.StorageTimeDeviceEvent = value;
            }
        }

        /// <summary>
        /// Время хранения данных мощности, в днях
        /// </summary>
        public Byte StorageTimePowerData
        {
            get => this.Model.StorageTimePowerData;
            set
            {
                this.SetModified();
                this.Model.StorageTimePowerData = value;
            }
        }

        /// <summary>
        /// Время хранения сформированных отчетов, в днях
        /// </summary>
        public Byte StorageTimePreparedReports
        {
            get => this.Model.StorageTimePreparedReports;
            set
            {
                this.SetModified();
                this.Model.StorageTimePreparedReports = value;
            }
        }

        /// <summary>
        /// Время хранения инцидентов контроля, в днях
        /// </summary>
        public Byte StorageTimeIncidents
        {
            get => this.Model.StorageTimeIncidents;
            set
            {
                this.SetModified();
                this.Model.StorageTimeIncidents = value;
            }
        }

        /// <summary>
        /// Время хранения истории обслуживания оборудования, в днях
        /// </summary>
        public Byte StorageTimeNodeEquipmentHistory
        {
            get => this.Model.StorageTimeNodeEquipmentHistory;
            set
            {
                this.SetModified();
                this.Model.StorageTimeNodeEquipmentHistory = value;
            }
        }

        /// <summary>
        /// Время хранения уведомлений, в днях
        /// </summary>
        public byte StorageTimeNotifications
        {
            get
            {
                return this.Model.StorageTimeNotifications;
            }
            set
            {
                // Writes the value before setting the flag. The order has no effect, because
                // SetModified only sets IsModified.
                this.Model.StorageTimeNotifications = value;
                this.SetModified();
            }
        }

        private void SetModified()
        {
            IsModified = true;
        }

        /// <summary>
        /// Сбрасывает статус "модифицирован"
        /// </summary>
        internal void SetUnmodified()
        {
            // Clears only this section's own flag; ConsumptionData and TotalsData are not touched
            // here.
            IsModified = false;
        }
    }
}
