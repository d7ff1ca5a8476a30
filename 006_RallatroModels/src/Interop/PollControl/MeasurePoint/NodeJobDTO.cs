using System;
using Rallatro.Core;
using Rallatro.Models;
using NodeJobResolution = Rallatro.Models.NodeJobResolution;
using NodeJobType = Rallatro.Models.NodeJobType;

namespace Rallatro.Interop
{
    /// <summary>
    /// Задание на обслуживание узла учета.
    /// </summary>
    public class NodeJobDTO
    {
        /// <summary>
        /// Идентификатор задания.
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Идентификатор узла учета.
        /// </summary>
        public int NodeId { get; set; }
        /// <summary>
        /// Идентификатор измерительной точки.
        /// </summary>
        public int? MeasurePointId { get; set; }
        /// <summary>
        /// Номер наряда.
        /// </summary>
        public string WorkOrderNumber { get; set; } = string.Empty;
        /// <summary>
        /// Сотрудник выдавший задание.
        /// </summary>
        public PublicAccount CreatorAccount { get; set; }
        /// <summary>
        /// ФИО сотрудника выдавший задание.
        /// </summary>
        public string CreatorName { get; set; } = string.Empty;
        /// <summary>
        /// Ответственный сотрудник.
        /// </summary>
        public PublicAccount PerformerAccount { get; set; }
        /// <summary>
        /// ФИО ответственного сотрудника.
        /// </summary>
        public string PerformerName { get; set; } = string.Empty;
        /// <summary>
        /// Дата выдачи.
        /// </summary>
        public DateTime StartDate { get; set; }
        /// <summary>
        /// Запланированная дата окончания.
        /// </summary>
        public DateTime ScheduledEndDate { get; set; }
        /// <summary>
        /// Фактическая дата окончания.
        /// </summary>
        public DateTime? FactEndDate { get; set; }
        /// <summary>
        /// Описание.
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// Состояние.
        /// </summary>
        public NodeJobState State { get; set; }
        /// <summary>
        /// Название.
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// Заключение.
        /// </summary>
        public NodeJobResolution Resolution { get; set; }
        /// <summary>
        /// Тип задания.
        /// </summary>
        public NodeJobType Type { get; set; }
        /// <summary>
        /// Инцидент.
        /// </summary>
        public Incident Incident { get; set; }
    }
}
