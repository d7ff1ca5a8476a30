using System;
using Rallatro.Poll;

namespace Rallatro.Models
{
    /// <summary>
    /// Представляет последнюю информацию об опросе для
    /// прибора учета
    /// </summary>
    public class EquipmentPollInfoEntry
    {
        /// <summary>
        /// Идентификатор записи об опросе
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Идентификатор прибора учета, к
        /// которому относится указанная
        /// информация об опросе
        /// </summary>
        public int EquipmentId { get; set; }
        /// <summary>
        /// Время окончания опроса
        /// </summary>
        public DateTime EndDate { get; set; }
        /// <summary>
        /// Результат выполнения опроса
        /// </summary>
        public PollError PollResult { get; set; }
        /// <summary>
        /// Тип опроса
        /// </summary>
        public PollTaskType PollType { get; set; }
        /// <summary>
        /// Тип каналов связи, при
        /// помощи которых выполнялся опрос
        /// </summary>
        public CommunicationLink CommLinkType { get; set; }
        /// <summary>
        /// Количество ошибок, произошедших при опросе
        /// </summary>
        public int PollErrorCount { get; set; }
    }
}
