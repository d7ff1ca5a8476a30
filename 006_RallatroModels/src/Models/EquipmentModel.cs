using Rallatro.Core;
using Rallatro.Data;
using Rallatro.Models.Annotations;
using Rallatro.Poll;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Rallatro.Models
{
    /// <summary>
    /// Класс, описывающий модель прибора учета
    /// </summary>
	[DocIgnore]
    [Table("EquipmentModel")]
    public class EquipmentModel : IUniqueObject
    {
        /// <summary>
        /// Идентификатор модели. Используется системой как внутренний ключ, не может использоваться в запросах к
        /// сервису обработки API
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Возвращает идентификатор модели прибора
        /// </summary>
        public EntityIdentifier<EquipmentModel> GetId() => new EntityIdentifier<EquipmentModel>(Id);

        /// <summary>
        /// Наименование модели прибора
        /// </summary>
        [Required]
        public string Title { get; set; } = string.Empty;

        /// <summary>
        /// Полное наименование модели прибора
        /// </summary>
        public string LongTitle { get; set; } = string.Empty;

        /// <summary>
        /// Комментарий
        /// </summary>
        public string Comment { get; set; } = string.Empty;

        /// <summary>
        /// Признак встроенной модели прибора учета.
        /// </summary>
        public bool IsSystem { get; set; }

        /// <summary>
        /// Формат серийного номера
        /// </summary>
        public string SerialNumberFormat { get; set; } = "";

        /// <summary>
        /// Описание формата серийного номера
        /// </summary>
        public string SerialNumberComment { get; set; } = "";

        /// <summary>
        /// Заголовок, используемый в шаблонах отчетов
        /// </summary>
		public string ReportTitle { get; set; }

        /// <summary>
        /// Свойства устройства
        /// </summary>
        public EquipmentCapabilities Capabilities { get; set; }

        /// <summary>
        /// Наименование типа регистра состояния
        /// </summary>
		public string StateRegisterTypeTitle { get; set; }

        /// <summary>
        /// Периодичность проведения поверки, в годах
        /// </summary>
        public byte CalibrationInterval { get; set; }

        /// <summary>
        /// Прибор является датчиком температуры
        /// </summary>
        public bool IsTemperatureSensor { get; set; }

        /// <summary>
        /// Прибор является датчиком абсолютного давления
        /// </summary>
        public bool IsPressureSensor { get; set; }

        /// <summary>
        /// Прибор является датчиком перепада давления
        /// </summary>
        public bool IsPressureDropSensor { get; set; }

        /// <summary>
        /// Прибор является датчиком расхода
        /// </summary>
        public bool IsFlowSensor { get; set; }

        /// <summary>
        /// Счетчик активной энергии
        /// </summary>
        public bool IsElectricMeter { get; set; }
                
        /// <summary>
        /// Первичный измерительный преобразователь тока
        /// </summary>
        public bool IsCurrentTransformer { get; set; }
                
        /// <summary>
        /// Первичный измерительный преобразователь напряжения
        /// </summary>
        public bool IsVoltageTransformer { get; set; }
        
        /// <summary>
        /// Системы теплопотребления, которые можно подключить к прибору
        /// </summary>
        public SystemType SupportedSystemTypes { get; set; }

        /// <summary>
        /// Типы линий связи, которые можно использовать для подключения к прибору
        /// </summary>
        public CommunicationLink SupportedCommLinks { get; set; }

        /// <summary>
        /// Типы GSM-вызова, которые можно использовать для подключения к прибору
        /// </summary>
        public GsmCallType SupportedCallTypes { get; set; }

        /// <summary>
        /// Функциональные возможности модема
        /// </summary>
        public ControllerFeatures ModemFeatures { get; set; }

        /// <summary>
        /// Количество сухих контактов
        /// </summary>
        public byte DryContactCount { get; set; }

        /// <summary>
        /// Описание интерфейса данных, используемого в данной модели
        /// </summary>
        public EquipmentDataInterface DataInterface { get; set; }

        /// <summary>
        /// Определяет, использует ли модель для опроса внутренний драйвер, или универсальный модбас-драйвер
        /// </summary>
        [NotMapped]
        public bool UseUniversalModbusDriver { get; set; }

        /// <summary>
        /// Модификации приборов учета на основе текущей модели
        /// </summary>
        public List<EquipmentModelModification> Modifications { get; set; }

        /// <summary>
        /// Описание доступных портов
        /// </summary>
        public ICollection<EquipmentModelPort> Ports { get; set; }

        /// <summary>
        /// Рекомендованный список номеров регистров состояния 
        /// </summary>
        public ICollection<StateRegisterNumber> StateRegisterNumbers { get; set; }

        /// <summary>
        /// Значения пользовательских атрибутов модели прибора учета.
        /// </summary>
        public ICollection<EquipmentModelAttributeValue> CustomAttributeValues { get; set; }
    }
}
