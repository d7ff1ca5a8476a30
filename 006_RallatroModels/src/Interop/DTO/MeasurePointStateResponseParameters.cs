using System.Text.Json.Serialization;
using Rallatro.Core;
using Rallatro.Data;
using System;

namespace Rallatro.Interop
{
    /// <summary>
    /// Adds measure-point fields to the shared state counters. LastDataDate, LastDataType and
    /// ServicingStatusId are nullable, so an unknown value stays distinct from zero.
    /// </summary>
    public class MeasurePointStateResponseParameters : StateResponseParameters
    {
        /// <summary>
        /// Дата последней записи в журнале accalsline прибора КУ;
        /// дата последнего опроса прибора УУ, дата последнего расчета точки подключения;
        /// дата последней записи в журнале о состоянии/обследовании
        /// </summary>
        public DateTime? LastDataDate { get; set; }

        /// <summary>
        /// тип данных последнего опроса, csline/ bpline / currasline – для прибора КУ; dayarc/ hourarch - для прибора УУ
        /// </summary>
        public DeviceDataType? LastDataType { get; set; }

        /// <summary>
        /// Статус обслуживания точки учета
        /// </summary>
        public int? ServicingStatusId { get; set; }

        /// <summary>
        /// Состояние точки учета
        /// </summary>
        public MeasurePointState State { get; set; }
    }
}
