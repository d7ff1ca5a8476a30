namespace Rallatro.Administration
{
    using Rallatro.Interop;
    using System;

    /// <summary>
    /// Настройки системы
    /// </summary>
    public class SystemParameters
    {
        /// <summary>
        /// Получает глобальные параметры диагностики устройств
        /// </summary>
        public SystemParametersDiag Diag { get; private set; }

        /// <summary>
        /// Получает параметры диагностики устройств учета по умолчанию
        /// </summary>
        public DiagMeasurePointDefaultParams DiagMeasurePoint { get; private set; }

        /// <summary>
        /// Получает параметры резервного копирования базы данных
        /// </summary>
        public SystemParametersBackupDatabase BackupDatabase { get; private set; }

        /// <summary>
        /// Получает параметры расчета и хранения расчетных значении
        /// </summary>
        public SystemParametersCalculation Calculation { get; private set; }

        /// <summary>
        /// Получает параметры обслуживания базы данных
        /// </summary>
        public SystemParametersDatabaseMaintenance DatabaseMaintenance { get; private set; }

        /// <summary>
        /// Получает параметры GSM-модема
        /// </summary>
        public SystemParametersGsmModem GsmModem { get; private set; }

        /// <summary>
        /// Получает параметры ведения журналов
        /// </summary>
        public SystemParametersLog Log { get; private set; }

        /// <summary>
        /// Получает параметры отправки сообщений
        /// </summary>
        public SystemParametersMessaging Messaging { get; private set; }

        /// <summary>
        /// Получает параметры уведомлений
        /// </summary>
        public SystemParametersNotifications Notification { get; private set; }

        /// <summary>
        /// Получает прочие параметры
        /// </summary>
        public SystemParametersOther Other { get; private set; }

        /// <summary>
        /// Получает параметры опроса устройств учета
        /// </summary>
        public SystemParametersPoll Poll { get; private set; }

        /// <summary>
        /// Список параметров выполнения обновлений
        /// </summary>
        public SystemParametersUpdate Update { get; private set; }

        /// <summary>
        /// Получает параметры безопасности.
        /// </summary>
        public SystemParametersSecurity Security { get; private set; }

        /// <summary>
        /// Получает пороговые значения параметров
        /// </summary>
        public SystemParametersBadValuesThresholds BadValuesThresholds { get; private set;}

        /// <summary>
        /// Параметры интерфейса пользователя
        /// </summary>
        public SystemParametersGui Gui { get; private set; }

        /// <summary>
        /// Единици измерения параметров систем.
        /// </summary>
        public SystemParametersDefaultDisplayUnits DefaultDisplayUnits { get; private set; }

        /// <summary>
        /// Builds one wrapper per settings section from the container. The four checks cover the
        /// container parts used directly; the section models are passed to their wrappers as they
        /// are.
        /// </summary>
        internal SystemParameters(SystemParametersContainer param)
        {
            if (param == null) throw new ArgumentNullException(nameof(param));
            if (param.SystemParameters == null) throw new ArgumentNullException(nameof(param.SystemParameters));
            if (param.DefaultMeasurePointDiagParameters == null) throw new ArgumentNullException(nameof(param.DefaultMeasurePointDiagParameters));
            if (param.DefaultNodeDiagParameters == null) throw new ArgumentNullException(nameof(param.DefaultNodeDiagParameters));

            this.BackupDatabase = new SystemParametersBackupDatabase(param.SystemParameters.BackupDatabase);
            this.Calculation = new SystemParametersCalculation(param.SystemParameters.Calculation);
            this.DatabaseMaintenance = new SystemParametersDatabaseMaintenance(param.SystemParameters.DatabaseMaintenance);
            // Stored as given, without a wrapper, and not reset in SetAllUnmodified.
            this.DiagMeasurePoint = param.DefaultMeasurePointDiagParameters;
            // Diag receives the whole container rather than a single section model.
            this.Diag = new SystemParametersDiag(param);
            this.GsmModem = new SystemParametersGsmModem(param.SystemParameters.GsmModem);
            this.Log = new SystemParametersLog(param.SystemParameters.Log);
            this.Messaging = new SystemParametersMessaging(param.SystemParameters.Messaging);
            this.Notification = new SystemParametersNotifications(param.SystemParameters.Notification);
            this.Other = new SystemParametersOther(param.SystemParameters.Other);
            this.Poll = new SystemParametersPoll(param.SystemParameters.Poll);
            this.Security = new SystemParametersSecurity(param.SystemParameters.Security);
            this.Update = new SystemParametersUpdate(param.SystemParameters.Update);
            this.BadValuesThresholds = new SystemParametersBadValuesThresholds(param.SystemParameters.BadValuesThreshold);
            this.Gui = new SystemParametersGui(param.SystemParameters.Gui);
            this.DefaultDisplayUnits = new SystemParametersDefaultDisplayUnits(param.SystemParameters.DefaultDisplayUnits);
        }

        /// <summary>
        /// Resets every section built in the constructor except DiagMeasurePoint. A new section
        /// needs an entry both here and in the constructor, or its flag stays set.
        /// </summary>
        internal void SetAllUnmodified()
        {
            this.BackupDatabase.SetUnmodified();
            this.Calculation.SetUnmodified();
            this.DatabaseMaintenance.SetUnmodified();
            this.Diag.SetUnmodified();
            this.GsmModem.SetUnmodified();
            this.Log.SetUnmodified();
            this.Messaging.SetUnmodified();
            this.Notification.SetUnmodified();
            this.Other.SetUnmodified();
            this.Poll.SetUnmodified();
            this.Security.SetUnmodified();
            this.Update.SetUnmodified();
            this.BadValuesThresholds.SetUnmodified();
            this.Gui.SetUnmodified();
            this.DefaultDisplayUnits.SetUnmodified();
        }
    }
}
