using Rallatro.Poll;
using System;
using System.Linq;

namespace Rallatro.Core
{
    /// <summary>
    /// Статистика опроса приборов
    /// Содержит информацию как о последнем сеансе опроса, так и агрегированную информацию
    /// </summary>
    public class EquipmentPollStatistics
    {

        /// <summary>
        /// Возвращает оборудование
        /// </summary>
        public Interop.EquipmentView Equipment { get; }

        /// <summary>
        /// Возвращает тип основного канала связи
        /// </summary>
        public CommunicationLink AutoPollCommLink { get; private set; }

        /// <summary>
        /// Возвращает состояние опроса оборудования
        /// </summary>
        public EquipmentPollState PollState { get; private set; }

        /// <summary>
        /// Возвращает состояние последнего сеанса опроса оборудования
        /// Может возвращать null при формировании отчёта об ошибках опроса согласно 442 постановлению
        /// для нефиксированных интервалов опроса
        /// </summary>
        public EquipmentLastPollSessionState LastSessionState { get; private set; }

        /// <summary>
        /// Возвращает агрегированную статистику опроса
        /// Может возвращать null при формировании отчёта об ошибках опроса согласно 442 постановлению
        /// для нефиксированных интервалов опроса
        /// </summary>
        public EquipmentPollPeriodStatistics Statistics { get; private set; }

        /// <summary>
        /// Возвращает дату последней успешно проведённой загрузки
        /// </summary>
        public DateTime? LastSuccessPollDate { get; private set; }

        /// <summary>
        /// строковое представление точек учета
        /// </summary>
        public string MeasurePoints { get; }

        /// <summary>
        /// Создаёт экземпляр класса
        /// </summary>
        /// <param name="pollStat">Полученная с сервера статистика опроса оборудования</param>
        internal EquipmentPollStatistics(Interop.EquipmentPollStatisticsObject pollStat, Interop.EquipmentView equipment)
        {
            // pollStat is read straight away, so it must not be null. equipment is stored without
            // a check.
            Equipment = equipment;
            AutoPollCommLink = pollStat.AutoPollLinkType;
            PollState = pollStat.PollState;

            // The date is null when the server reported no successful load.
            LastSuccessPollDate = pollStat.LastSuccessPollDate;

            // LastSessionState stays null when the server sent no last-session info.
            if (pollStat.LastPollInfo != null)
            {
                LastSessionState = new EquipmentLastPollSessionState
                {
                    Result = pollStat.LastPollInfo.Result,
                    SessionErrorCount = pollStat.LastPollInfo.SessionErrorCount,
                    EndDate = pollStat.LastPollInfo.EndDate
                };
            }

            // Statistics stays null when the server sent no aggregate statistics.
            if (pollStat.Statistics != null)
            {
                Statistics = new EquipmentPollPeriodStatistics
                {
                    SessionCount = pollStat.Statistics.SessionCount,
                    AverageSessionErrorCount = pollStat.Statistics.AverageSessionErrorCount,
                    MostFrequentError = pollStat.Statistics.MostFrequentError,
                    PollErrorPercentage = pollStat.Statistics.PollErrorPercentage
                };
            }

            // Titles are joined with "; ", so points "A" and "B" give "A; B". MeasurePoints stays
            // null when the list is absent and is an empty string when the list is empty.
            if (pollStat.MeasurePoints != null)
            {
                MeasurePoints = string.Join("; ", pollStat.MeasurePoints.Select(x => x.Title));
            }
        }

    }
}
