using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Rallatro.Models.Annotations;
using Rallatro.Core;
using Rallatro.Poll;

namespace Rallatro.Models
{
    [DocIgnore]
    [System.ComponentModel.DataAnnotations.Schema.Table("PollPort")]
    public class PollPort : IUniqueObject
    {
        /// <summary>
        /// Mapped to column PollPort_ID; several other properties also map to prefixed column
        /// names.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Column("PollPort_ID")]
        public int Id { get; set; }

        public EntityIdentifier<PollPort> GetId()
        {
            // Wraps the current Id value; later changes to Id do not affect an identifier already
            // returned.
            return new EntityIdentifier<PollPort>(this.Id);
        }

        public int PollServiceId { get; set; }

        /// <summary>
        /// Заголовок подсистемы опроса
        /// <remarks> Не может иметь значение NULL </remarks>
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Column("PollPort_Title"), Required, StringLength(50, MinimumLength = 1)]
        public string Title { get; set; }

        /// <summary>
        /// Наименование устройства связи
        /// </summary>
        public string? DeviceName
        {
            get;
            set;
        }

        /// <summary>
        /// Идентификатор типа канала связи
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Column("PollPort_CommunicationLinkType")]
        public CommunicationLink CommLinkType
        {
            get; set;
        }

        /// <summary>
        /// Идентификатор типа модели модема
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Column("PollPort_ModemTypeID")]
        public ModemModel ModemModel
        {
            get;
            set;
        }

        /// <summary>
        /// Префикс, который используется для набора номера
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Column("PollPort_DialPrefix")]
        public string DialPrefix { get; set; } = string.Empty;

        /// <summary>
        /// Признак активности подсистемы
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Column("PollPort_Enabled")]
        public bool Enabled
        {
            get;
            set;
        }

        /// <summary>
        /// Номер порта, на который будут поступать входящие соединения при работе в режиме "Сервер ожидания"
        /// при опросе через GPRS
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Column(TypeName = "smallint")]
        public ushort GprsListenPort
        {
            get;
            set;
        }

        /// <summary>
        /// IP-адрес, на котором будут прослушиваться набираемые 
        /// входящие соединения при работе в режиме "Сервер ожидания"
        /// при опросе через GPRS
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Column("GprsListenIPAddress")]
        public string GprsListenIpAddress { get; set; } = string.Empty;

        /// <summary>
        /// Протокол, по которому будут поступать входящие соединения при работе 
        /// в режиме "Сервер ожидания" при опросе через GPRS
        /// </summary>
        public InternetProtocol GprsProtocol { get; set; }

        /// <summary>
        /// Максимальное количество одновременных соединений по каналу связи для модемов, которые поддерживают это свойство
        /// </summary>
        public short MaxConnectionsCount
        {
            // A short, so at most 32767 concurrent connections can be stored.
            get;
            set;
        }

        /// <summary>
        /// Признак выполнения программного контроля несущей
        /// </summary>
        public bool SoftwareCarrierControl
        {
            get;
            set;
        }

        /// <summary>
        /// Комментарий к подсистеме опроса
        /// </summary>
        public string Comment { get; set; } = string.Empty;

        /// <summary>
        /// Идентификатор группы подсистем опроса
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Column("PollPortGroupId")]
        public int? GroupId
        {
            // Null when the port belongs to no group; mapped to the PollPortGroupId column.
            get;
            set;
        }

        /// <summary>
        /// Модель оплаты услуг сотового оператора
        /// </summary>
        public BillingModel BillingModel
        {
            get;
            set;
        }

        /// <summary>
        /// Лимит по входящим и исходящим минутам из тарифного плана сотового оператора
        /// </summary>
        public int TariffPlanIncludedMinutes
        {
            // Counted in minutes, while TariffPlanRestSeconds is in seconds: 100 included minutes
            // equal 6000 seconds.
            get;
            set;
        }

        /// <summary>
        /// День периода для восстановления остатка пакета сотового оператора
        /// </summary>
        public byte TariffPlanRestoreDay
        {
            // Defaults to 1, so a new port starts on the first day of the period; a byte holds 0
            // to 255.
            get;
            set;
        } = 1;

        /// <summary>
        /// Остаток от пакета сотового оператора
        /// </summary>
        public int TariffPlanRestSeconds
        {
            get;
            set;
        }

        /// <summary>
        /// true, чтобы запретить соединение при исчерпании лимита, false - чтобы разрешить выход за лимит
        /// </summary>
        public bool BlockWhenMinutesExpired
        {
            get;
            set;
        }

        /// <summary>
        /// Activation state
        /// </summary>
        public bool IsActivated
        {
            get;
            set;
        }

        /// <summary>
        /// Время снятия блокировки
        /// </summary>
        public System.DateTime? BlockTimeout
		{
			// Null when no unblock time is set.
			get;
			set;
		}

        /// <summary>
        /// Причина блокировки
        /// </summary>
        public string? BlockReason
        {
            get;
            set;
        }

        /// <summary>
        /// Уровень сигнала
        /// </summary>
        public float? LastSignalLevelPercent
        {
            // Null when no level has been recorded.
            get;
            set;
        }

        /// <summary>
        /// Ошибки определения уровня сигнала
        /// </summary>
        public PortErrorCount? Errors
        {
            // Nullable; check for null before calling Reset on it.
            get;
            set;
        }
    }
}
