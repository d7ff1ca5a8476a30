using System;
using Rallatro.Models;

namespace Rallatro.Interop
{
    /// <summary>
    /// Задание на обслуживание узла учета.
    /// </summary>
    public class NodeJobView
    {
        /// <summary>
        /// Идентификатор задания.
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Тип задания.
        /// </summary>
        public NodeJobType Type { get; set; }
        /// <summary>
        /// Название.
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// ФИО сотрудника выдавший задание.
        /// </summary>
        public string Creator { get; set; }
        /// <summary>
        /// ФИО ответственного сотрудника.
        /// </summary>
        public string Performer { get; set; }
        /// <summary>
        /// Запланированная дата окончания.
        /// </summary>
        public DateTime ScheduledEndDate { get; set; }
    }
}
