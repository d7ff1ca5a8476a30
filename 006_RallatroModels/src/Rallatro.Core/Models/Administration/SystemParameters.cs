using Rallatro.Models.Annotations;

namespace Rallatro.Models
{
    /// <summary>
    /// Системные параметры системы учета.
    /// </summary>
    public class SystemParameters
    {
        /// <summary>
        /// Идентификатор записи с параметрами. По умолчанию всегда равен 0.
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Параметры резервного копирования базы данных системы учета.
        /// </summary>
        public SystemParametersBackupDatabase BackupDatabase { get; set; }
        /// <summary>
        /// Параметры расчетных модулей.
        /// </summary>
        public SystemParametersCalculation Calculation { get; set; }
        /// <summary>
        /// Параметры обслуживания базы данных системы учета.
        /// </summary>
        public SystemParametersDatabaseMaintenance DatabaseMaintenance { get; set; }
        /// <summary>
        /// Параметры сбоев.
        /// </summary>
        public SystemParametersDiag Diag { get; set; }
        /// <summary>
        /// Параметры модема.
        /// </summary>
        public SystemParametersGsmModem GsmModem { get; set; }
        /// <summary>
        /// Параметры журнала операций.
        /// </summary>
        public SystemParametersLog Log { get; set; }
        /// <summary>
        /// Параметры сообщений.
        /// </summary>
        public SystemParametersMessaging Messaging { get; set; }
        /// <summary>
        /// Параметры оповещений.
        /// </summary>
        public SystemParametersNotifications Notification { get; set; }
        /// <summary>
        /// Параметры прочих настроек.
        /// </summary>
        public SystemParametersOther Other { get; set; }
        /// <summary>
        /// Параметры опроса оборудования.
        /// </summary>
        public SystemParametersPoll Poll { get; set; }
        /// <summary>
        /// Параметры обновления системы.
        /// </summary>
        public SystemParametersUpdate Update { get; set; }
        /// <summary>
        /// Параметры безопасности и аутентификации системы учета.
        /// </summary>
        public SystemParametersSecurity Security { get; set; }
        /// <summary>
        /// Параметры диапазонов значений.
        /// </summary>
        public SystemParametersBadValuesThresholds BadValuesThreshold { get; set; }
        /// <summary>
        /// Параметры интерфейса пользователя.
        /// </summary>
        public SystemParametersGui Gui { get; set; }
        /// <summary>
        /// Параметры единиц измерения по умолчанию.
        /// </summary>
        public SystemParametersDefaultDisplayUnits DefaultDisplayUnits { get; set; }
        /// <summary>
        /// Параметры точек учета по умолчанию.
        /// </summary>
        public SystemParametersDefaultMeasurePointParameters DefaultMeasurePointParameters { get; set; }
        /// <summary>
        /// Параметры точек поставки по умолчанию.
        /// </summary>
        public SystemParametersDefaultNodeParameters DefaultNodeParameters { get; set; }
        /// <summary>
        /// Параметры той машины, на которой установлен модуль сервера.
        /// </summary>
        public SystemParametersServer Server { get; set; }
    }

    /// <summary>
    /// Параметры резервного копирования базы данных системы учета.
    /// </summary>
    public class SystemParametersBackupDatabase
    {
        /// <summary>
        /// Расписание выполнения
        /// </summary>
        /// <remarks>
        /// Не хранится в базе данных, при изменении выполняется регистрация/изменение/удаление задания в планировщике устройства в зависимости от требуемого расписания выполнения
        /// </remarks>
        public Schedule Schedule;
        /// <summary>
        /// Каталог сохранения копий
        /// </summary>
        public string? BackupDirectory { get; set; }
        /// <summary>
        /// Максимальное количество резервных копий базы данных
        /// </summary>
        public byte BackupCount { get; set; }
        /// <summary>
        /// Выполнить проверку резервной копии после завершения
        /// </summary>
        public bool VerifyAfterBackup { get; set; }
    }

    /// <summary>
    /// Пороговые значения для снижения.
    /// </summary>
    [DocIgnore]
    public class SystemParametersBadValuesThresholds
    {
        /// <summary>
        /// Пороговые значения для систем учета.
        /// </summary>
        public SystemsBadValuesThresholds SystemsBadValuesThresholds { get; set; }

        /// <summary>
        /// Пороговые значения для систем учета, сериализованные в json.
        /// </summary>
        public string? SystemsBadValuesThresholdsSerialized { get; set; }
    }
}
