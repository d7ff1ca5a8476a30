using System;
using System.Collections.Generic;
using Rallatro.Core;
using Rallatro.Poll;

namespace Rallatro.Interop;

public class EquipmentPollStatisticsInfo
{
    /// <summary>
    /// These are public fields. A serializer that reads only properties would drop them, and those
    /// of LastEquipmentPollInfo.
    /// </summary>
    public int SessionCount;

    public double PollErrorPercentage;

    public PollError MostFrequentError;

    public int AverageSessionErrorCount;
}

/// <summary>
/// MeasurePoints has a null-forgiving default and must be set before use.
/// </summary>
public class EquipmentPollStatisticsObject
{
    public int EquipmentId { get; set; }

    /// <summary>
    /// Массив точек измерения, ассоциированных с данным оборудованием
    /// </summary>
    public ICollection<MeasurePointShortView> MeasurePoints { get; set; } = null!;

    /// <summary>
    ///     Состояние опроса
    /// </summary>
    public EquipmentPollState PollState { get; set; }

    /// <summary>
    ///     Тип коммуникационного интерфейса, использующегося в данный момент для автоматического опроса
    /// </summary>
    public CommunicationLink AutoPollLinkType { get; set; }

    /// <summary>
    ///     Дата и время окончания последнего опроса
    /// </summary>
    public LastEquipmentPollInfo? LastPollInfo { get; set; }

    /// <summary>
    /// Статистика автоматического опроса оборудования за цикл опроса
    /// </summary>
    public EquipmentPollStatisticsInfo? Statistics { get; set; }

    /// <summary>
    /// Kept apart from LastPollInfo, which records the last poll whatever its Result.
    /// </summary>
    public DateTime? LastSuccessPollDate { get; set; }
}

/// <summary>
/// Despite the summary on LastPollInfo, this holds the poll result and session error count as well
/// as the end date.
/// </summary>
public class LastEquipmentPollInfo
{
    public DateTime EndDate;

    public PollError Result;

    public int SessionErrorCount;
}
