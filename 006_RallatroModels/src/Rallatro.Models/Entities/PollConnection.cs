using Rallatro.Core;
using Rallatro.Poll;
using System.ComponentModel.DataAnnotations;

namespace Rallatro.Models
{
    public class PollConnection : IUniqueObject
    {
        public int Id { get; set; }

        /// <summary>
        /// DialNumber and InternetHost default to empty strings, so a new connection never holds
        /// null there.
        /// </summary>
        public string DialNumber { get; set; } = string.Empty;

        /// <summary>
        /// New connections start with a timeout of 30.
        /// </summary>
        public int ConnectionTimeout { get; set; } = 30;

        public CommunicationLink CommLinkType { get; set; }

        public bool ImitateModem { get; set; }

        public int PortSpeed { get; set; }

        public FlowControl FlowControl { get; set; }

        public byte Protocol { get; set; }

        public string InternetHost { get; set; } = string.Empty;

        public GsmCallType GprsCallType { get; set; }

        public bool GprsAutoDisconnect { get; set; }

        /// <summary>
        /// Идентификатор ЭКУ, представляющего собой устройство связи выбранное в качестве номера порта связи
        /// </summary>
        public int? CommDeviceEquipmentId
        {
            // Keep in step with CommDevice when both are set; nothing here keeps them in step.
            get;
            set;
        }

        /// <summary>
        /// ЭКУ, представляющее собой устройство связи, выбранное в качестве номера порта связи
        /// </summary>
        public Equipment? CommDevice
        {
            get;
            set;
        }

        ///<summary>
        /// Модель ЭКУ, представляющего собой устройство связи, выбранное в качестве номера порта связи
        /// </summary>
        public EquipmentModel? CommDeviceModel
        {
            get;
            set;
        }


        /// <summary>
        /// Номер порта устройства связи
        /// </summary>
        public int? CommDevicePortId
        {
            get;
            set;
        }

        /// <summary>
        /// Идентификатор набора параметров порта устройства связи
        /// </summary>
        public int? CommDevicePortSettingsId
        {
            get;
            set;
        }

        /// <summary>
        /// Идентификатор подсистемы опроса
        /// </summary>
        public int? PollPortId
        {
            get;
            set;
        }

        /// <summary>
        /// Идентификатор группы подсистем опроса
        /// </summary>
        public int? PollPortGroupId
        {
            get;
            set;
        }

        /// <summary>
        /// Наименование группы подсистем опроса
        /// </summary>
        public string? PollPortGroupTitle
        {
            get;
            set;
        }

        /// <summary>
        /// Это канал связи через интернет
        /// </summary>
        public bool IsNetwork
        {
            // A stored flag, not derived from CommLinkType.
            get;
            set;
        }

        public string? Title
        {
            get;
            set;
        }

        /// <summary>
        /// Идентификаторы оборудования, которое осуществляет интеллектуальный опрос по данному каналу связи
        /// </summary>
        public int[] EquipmentIdList
        {
            // Defaults to an empty array, so the list is never null on a new instance.
            get; set;
        } = System.Array.Empty<int>();

        /// <summary>
        /// A ushort, which matches the TCP and UDP port range of 0 to 65535.
        /// </summary>
        public ushort InternetPort { get; set; }

        public Parity Parity { get; set; }

        public StopBits StopBits { get; set; }

        public DataBits DataBits { get; set; }

        public override string ToString()
        {
            return Title;
        }
    }
}
