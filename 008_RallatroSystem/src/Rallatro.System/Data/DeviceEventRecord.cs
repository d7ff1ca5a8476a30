using Rallatro.Core;
using System;

namespace Rallatro.Data
{
    /// <summary>
    /// Immutable record of one device event. Everything is set once in the internal constructor.
    /// </summary>
    public sealed class DeviceEventRecord
    {
        /// <summary>
        /// Тип архива.
        /// </summary>
        public DeviceEventArchiveType ArchiveType { get; private set; }

        /// <summary>
        /// Номер ввода. Если архив типа DeviceEventArchiveType.Device, то номер ввода равен 0.
        /// </summary>
        public byte HeatLeadInNumber { get; private set; }

        /// <summary>
        /// Номер канала. Если архив типа DeviceEventArchiveType.Device или DeviceEventArchiveType.HeatLeadIn, то номер канала равен 0.
        /// </summary>
        public int ChannelNumber { get; private set; }

        /// <summary>
        /// Дата и время начала действия события. Может отсутствовать для событий с типом "Нет напряжения питания счетчика" и "Изменение конфигурации", тогда значение равно null.
        /// </summary>
        public DateTime? StartDateTime { get; private set; }

        /// <summary>
        /// Дата и время окончания действия события. Может отсутствовать для событий с типом "Нет напряжения питания счетчика" и "Изменение конфигурации", тогда значение равно null.
        /// </summary>
        public DateTime? EndDateTime { get; private set; }

        /// <summary>
        /// Длительность действия события в секундах. Может отсутствовать для событий с типом "Нет напряжения питания счетчика" и "Изменение конфигурации", тогда значение равно null.
        /// </summary>
        public int? Duration { get; private set; }

        /// <summary>
        /// Код события. События хранятся в соответствии с таблицей кодов, описанной в "Руководство по эксплуатации счетчика СЭТ-4TM.03М".
        /// Более подробное описание поределенных кодов хранится в специальном словаре кодов нештатных ситуаций и в словаре кодов событий.
        /// </summary>
        public int Code { get; private set; }
                
        /// <summary>
        /// Never null: the constructor rejects a null description.
        /// </summary>
        public string Description { get; private set; }
                
        internal DeviceEventRecord(DeviceEventArchiveType archiveType, byte heatLeadInNumber, int channelNumber, DateTime? startDateTime, DateTime? endDateTime, int? duration, int eventCode, string description, DeviceEventImportance importance)
        {
            // Only description is checked. Start, end and duration may all be null, as the
            // documentation above allows for some event types.
            if(description == null)
                throw new ArgumentNullException(nameof(description));

            ArchiveType = archiveType;
            HeatLeadInNumber = heatLeadInNumber;
            ChannelNumber = channelNumber;
            StartDateTime = startDateTime;
            EndDateTime = endDateTime;
            Duration = duration;
            Code = eventCode;
            Description = description;
            Importance = importance;
        }

        /// <summary>
        /// Get-only auto-property. It can be assigned only in the constructor.
        /// </summary>
        public DeviceEventImportance Importance { get; }
    }
}
