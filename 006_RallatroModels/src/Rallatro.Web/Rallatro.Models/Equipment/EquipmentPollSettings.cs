using System;

namespace Rallatro.Models
{
    public class EquipmentPollSettings
    {
        public EquipmentPollSettings()
        {
        }

        /// <summary>
        /// ResponseDelay is in tens of milliseconds, so 15 means 150 ms. As an Int16 it stops at
        /// 32767, about 327 s. Neither constructor sets Connections, so it starts null.
        /// </summary>
        public EquipmentPollSettings(Int16 responseDelay, Int32? protocolId, Int32? adapterId, int adapterAddress)
        {
            ResponseDelay = responseDelay;
            ProtocolId = protocolId;
            AdapterId = adapterId;
            AdapterAddress = adapterAddress;
        }

        /// <summary>
        /// Задержка ответа (x10 ms)
        /// см. т1 в "Основы архитектуры системы опроса"
        /// </summary>
        public Int16 ResponseDelay { get; set; }

        /// <summary>
        /// Идентификатор протокола обмена с оборудованием
        /// </summary>
        public Int32? ProtocolId { get; set; }

        /// <summary>
        /// Идентификатор адаптера связи с оборудованием
        /// </summary>
        public Int32? AdapterId { get; set; }

        /// <summary>
        /// Сетевой адрес адаптера или контроллера, с которым обменивается Обработчик оборудования
        /// </summary>
        public int AdapterAddress { get; set; }

        public PollConnection[] Connections { get; set; }
    }
}
