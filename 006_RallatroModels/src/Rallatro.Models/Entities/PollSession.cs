using Rallatro.Core;
using Rallatro.Poll;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Rallatro.Models
{
    /// <summary>
    /// Сеанс опроса
    /// </summary>
    [Rallatro.Models.Annotations.DocIgnore]
    [Table("PollSession")]
    public class PollSession : IUniqueObject
    {
        /// <summary>
        /// Идентификатор
        /// </summary>
        [Column("PollSession_ID")]
        public int Id
        {
            // Mapped to PollSession_ID; several other columns use the same PollSession_ prefix.
            get;
            set;
        }

        /// <summary>
        /// Тип канала связи
        /// </summary>
        [Column("PollSession_CommunicationLinkType")]
        public CommunicationLink CommLinkType
        {
            get;
            set;
        }

        /// <summary>
        /// Дата и время начала сеанса
        /// </summary>
        [Column("PollSession_StartDateTime")]
        public DateTime StartDateTime
        {
            get;
            set;
        }

        /// <summary>
        /// Дата и время окончания сеанса, выполнения или блокировки, 
        /// NULL - если сеанс ожидает выполнения
        /// </summary>
        [Column("PollSession_EndDateTime")]
        public DateTime? EndDateTime
        {
            get;
            set;
        }

        /// <summary>
        /// Номер телефона 
        /// </summary>
        public string PhoneNumber
        {
            get;
            set;
        }

        /// <summary>
        /// Результат выполнения сеанса. 
        /// NULL - если сеанс еще не закончен, не заблокирован или не подготовлен к блокировке
        /// </summary>
        [Column("PollSession_ResultCode")]
        public PollError? ResultCode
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
        /// Наименование подсистемы опроса
        /// </summary>
        [NotMapped]
        public string? PollPortTitle
        {
            // NotMapped, so the mapper neither reads nor writes it; it stays null unless set in
            // code.
            get;
            set;
        }

        /// <summary>
        /// Идентификатор объекта учета опрашивающей точки учета
        /// </summary>
        public int? NodeId
        {
            get;
            set;
        }

        /// <summary>
        /// Время набора номера, с.
        /// </summary>
        public float DialTime
        {
            // A float in seconds, so fractions such as 12.5 are kept.
            get;
            set;
        }

        /// <summary>
        /// Идентификатор задачи на опрос
        /// </summary>
        [Column("PollSession_TaskID")]
        public int? TaskId
        {
            get;
            set;
        }

        /// <summary>
        /// Тип задачи на опрос
        /// </summary>
        [Column("PollTaskType")]
        public PollTaskType TaskType
        {
            // Stored in the PollTaskType column.
            get;
            set;
        }

        /// <summary>
        /// Наименование задачи на опрос
        /// </summary>
        public string TaskTitle
        {	
            get;
            set;
        }

        /// <summary>
        /// Длительность соединения в сеансе
        /// </summary>
        public int CallDuration
        {
            get;
            set;
        }

        /// <summary>
        /// Количество байт, отправленных в сеансе
        /// </summary>
        public long BytesSent
        {
            // Sent and received bytes are kept apart; total traffic is their sum, so 1200 plus 800
            // gives 2000 bytes.
            get;
            set;
        }

        /// <summary>
        /// Количество байт, принятых в сеансе
        /// </summary>
        public long BytesReceived
        {
            get;
            set;
        }

        /// <summary>
        /// Идентификатор оборудования, к которому осуществляется подключение
        /// </summary>
        public int? CommEquipmentId
        {
            get;
            set;
        }

        /// <summary>
        /// Идентификатор соединения опроса, с которым был запущен сеанс
        /// </summary>
        public int? PollConnectionId
        {
            get;
            set;
        }

        /// <summary>
        /// Идентификатор учетной записи, запустивший сеанс опроса вручную
        /// </summary>
        public int? OriginatorAccountId
        {
            get;
            set;
        }

        public override string ToString()
        {
            // Formats as, for example, "Id=15 (Daily poll)"; a null TaskTitle gives "Id=15 ()".
            return string.Format("Id={0} ({1})", Id, TaskTitle);
        }
    }
}
