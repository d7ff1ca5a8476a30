using System.Text.Json.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Shared base for node and measure point state responses. Plain int counters default to zero.
    /// The two admission fields are nullable, so no value is kept apart from zero days.
    /// </summary>
    public class StateResponseParameters
    {
        /// <summary>
        /// Идентификатор объекта.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Кол-во ИС с важностью WARN
        /// </summary>
        public int WarningIncidentCount { get; set; }

        /// <summary>
        /// Кол-во ИС с важностью CRIT
        /// </summary>
        public int CriticalIncidentCount { get; set; }

        /// <summary>
        /// Кол-во дней, прошедших с последнего успешного опроса прибора или последней записи в журнал accasline приборов КУ (дни)
        /// </summary>
        public int LastDataOverdue { get; set; }

        /// <summary>
        /// Кол-во дней, прошедших с даты сдачи приборов в работу
        /// </summary>
        public int? AdmissionDateOverdue { get; set; }

        /// <summary>
        /// Кол-во дней до истечения срока сдачи УУТЭ в эксплуатацию
        /// </summary>
        public int? DaysToAdmissionDeadline { get; set; }

        /// <summary>
        /// Кол-во просроченных заданий на обслуживание
        /// </summary>
        public int OverdueJobCount { get; set; }

    }
}
