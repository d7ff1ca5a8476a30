using System;
using Rallatro.Core;

namespace Rallatro.Models
{
    using Divisions;
    using Rallatro.Models.Annotations;

    /// <summary>
    /// Оборудование
    /// </summary>
    [DocIgnore]
    public class Equipment : IUniqueObject, IDivisionMember
    {
        /// <summary>
        /// Casts EquipmentModelId to DeviceModel for display. An id with no named DeviceModel value
        /// prints as its number, so id 999 gives "999 #" followed by the serial number.
        /// </summary>
        public override string ToString()
        {
            return $"{(DeviceModel)EquipmentModelId} #{SerialNumber}";
        }

        /// <summary>
        /// SealNumber, Password, SecondLevelPassword, Comment and NetworkAddress start empty.
        /// SerialNumber, the calibration strings and StateRegisterNumber start null, so code that
        /// reads them must allow for both.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Идентифиактор модели оборудования
        /// </summary>
        public int EquipmentModelId { get; set; }

        /// <summary>
        /// Заводской номер оборудования
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        /// Пломба оборудования
        /// </summary>
        public string SealNumber { get; set; } = string.Empty;

        /// <summary>
        /// Пароль доступа к оборудованию
        /// </summary>
        public string Password { get; set; } = string.Empty;

        /// <summary>
        /// Пароль 2го уровня
        /// </summary>
        public string SecondLevelPassword { get; set; } = string.Empty;

        /// <summary>
        /// Дата последней поверки внешним метрологом
        /// </summary>
        public DateTime? LastCalibrationDate { get; set; }

        /// <summary>
        /// Планируемая дата поверки
        /// </summary>
        public DateTime? ScheduledCalibrationDate { get; set; }

        /// <summary>
        /// Результат поверки во внешней системе АИС
        /// </summary>
        public string CalibrationResultId { get; set; }

        /// <summary>
        /// Организация, выполнившая поверку 
        /// </summary>
        public string CalibrationOrganization { get; set; }

        /// <summary>
        /// Результат поверки
        /// </summary>
        public byte? CalibrationResult { get; set; }

        /// <summary>
        /// Дата последней синхронизации данных о поверке
        /// </summary>
        public DateTime? CalibrationSyncDate { get; set; }

        /// <summary>
        /// Комментарий к оборудованию
        /// </summary>
        public string Comment { get; set; } = string.Empty;

        /// <summary>
        /// Сетевой адрес в строковом представлении
        /// </summary>
        public string NetworkAddress { get; set; } = string.Empty;

        /// <summary>
        /// Код подстановки версии протокола
        /// </summary>
        public Int32? EquipmentModificationId { get; set; }

        /// <summary>
        /// Не синхронизировать поверки
        /// </summary>
        public bool NoSyncCalibration { get; set; }

        /// <summary>
        /// Игнорировать оповещения о необходимости проведения поверки
        /// </summary>
        public bool IgnoreCalibrationNotification { get; set; }

        /// <summary>
        /// Параметры опроса оборудования
        /// </summary>
        public EquipmentPollSettings PollSettings { get; set; }

        /// <summary>
        /// Параметры работы модема подключенного к оборудованию
        /// </summary>
        public EquipmentModem Modem { get; set; }

        /// <summary>
        /// Параметры последнего чтения данных с прибора
        /// </summary>
        public EquipmentReadParameters LastReadParameters { get; set; }

        /// <summary>
        /// Прибор доступен всем пользователям без ограничений.
        /// </summary>
        public bool IsShared { get; set; }

        /// <summary>
        /// DivisionId is nullable. PollSettings, Modem, LastReadParameters and SignalDescriptions
        /// have no initializer and start null.
        /// </summary>
        public int? DivisionId { get; set; }

        public string StateRegisterNumber { get; set; }

        /// <summary>
        /// Описание сигналов прибора
        /// </summary>
        public SignalDescription[] SignalDescriptions { get; set; }
    }
}
