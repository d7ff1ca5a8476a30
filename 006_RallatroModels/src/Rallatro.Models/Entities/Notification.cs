using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Rallatro.Core;

namespace Rallatro.Models
{
    /// <summary>
    /// Оповещение
    /// </summary>
    [Rallatro.Models.Annotations.DocIgnore]
    [Table("Notification")]
    public class Notification : IUniqueObject
    {
        /// <summary>
        ///  Идентификатор оповещения
        /// </summary>
        public int Id
        {
            get;
            set;
        }

        /// <summary>
        ///  Тип оповецения
        /// </summary>
        [Column("NotificationTypeId")]
        public NotificationType Type
        {
            // Stored in the NotificationTypeId column.
            get;
            set;
        }

        /// <summary>
        ///  Дата и время отправки
        /// </summary>
        public DateTime DateTime
        {
            get;
            set;
        }

        /// <summary>
        /// Важность
        /// </summary>
        public Importance Importance
        {
            get;
            set;
        }

        /// <summary>
        /// Отображать до
        /// </summary>
        public DateTime? ExpiredDate
        {
            get;
            set;
        }

        /// <summary>
        /// Текст
        /// </summary>
        [Required(AllowEmptyStrings = false)]
        public string Message
        {
            // The empty default fails Required validation, so Message must be set before a new
            // notification validates.
            get;
            set;
        } = string.Empty;

        /// <summary>
        /// Идентификатор оборудования
        /// </summary>
        public int? EquipmentId
        {
            // Optional links to related objects; any of them may be null.
            get;
            set;
        }

        /// <summary>
        /// Идентификатор нарушения
        /// </summary>
        public int? IncidentId
        {
            get;
            set;
        }

        /// <summary>
        /// Идентификатор работы
        /// </summary>
        public int? NodeJobId
        {
            get;
            set;
        }

        /// <summary>
        /// Идентификатор точки учета
        /// </summary>
        public int? MeasurePointId
        {
            get;
            set;
        }

        /// <summary>
        /// URL-адрес для перехода к объекту оповещения
        /// </summary>
        public string Url
        {
            // Not initialized, so null until assigned.
            get;
            set;
        }

        /// <summary>
        /// Идентификатор задачи на опрос
        /// </summary>
        public int? TaskId
        {
            get;
            set;
        }
    }
}
