using System.ComponentModel.DataAnnotations;
using Rallatro.Common;
using Rallatro.Core;
using Rallatro.Poll;

namespace Rallatro.Interop;

public class BusyPortHint
{
    public PortInfo? HintPort { get; set; }

    public BusyPortHintInfo[]? BusyPortInfo { get; set; }
}

/// <summary>
/// No parameterless constructor, so creating one always takes an id and a title.
/// </summary>
public class PortInfo
{
    public PortInfo(int id, string? title)
    {
        Id = id;
        Title = title;
    }

    public int Id { get; set; }

    public string? Title { get; set; }
}

public class BusyPortHintInfo
{
    /// <summary>
    /// Takes a port, though Port stays nullable and Taker is set separately.
    /// </summary>
    public BusyPortHintInfo(PortInfo port)
    {
        Port = port;
    }

    public PortInfo? Port { get; set; }

    public string? Taker { get; set; }
}

/// <summary>
/// Most members are value types, so a value that is not sent arrives as false or 0.
/// </summary>
public class ManualPollAdditionalParameters
{
    /// <summary>
    ///     Перед опросом сначала определить тип прибора
    /// </summary>
    public bool DetectDevice { get; set; }

    /// <summary>
    ///     Таймаут подключения к счётчику
    /// </summary>
    public short ConnectionTimeOut { get; set; }

    /// <summary>
    ///     Отладка драйвера счётчика
    /// </summary>
    public bool DebugEnabled { get; set; }

    /// <summary>
    ///     Тип протокола сотовой связи
    /// </summary>
    public GsmProtocol GsmProtocol { get; set; }

    /// <summary>
    ///     Если используется GSM-модем
    /// </summary>
    public RetrySettings ConnectRetry { get; set; }

    /// <summary>
    ///     Отключать GSM-соединение после опроса
    /// </summary>
    public bool GprsAutoDisconnect { get; set; }

    /// <summary>
    ///     Выполнять синхронизацию часов счётчика
    /// </summary>
    public bool PerformTimeCorrection { get; set; }

    /// <summary>
    ///     Игнорировать расхождение времени более суток
    /// </summary>
    public bool IgnoreTimeDifference { get; set; }

    /// <summary>
    ///     Задержка ответа
    /// </summary>
    public short ResponseDelay { get; set; }

    /// <summary>
    ///     Способ облегченного опроса электросчётчика
    /// </summary>
    public ElectricLoadControl ControlLoad { get; set; }
}

public class ManualPollResponseParameters
{
    public int PollSessionId { get; set; }
    public int PollTaskId { get; set; }

    [Required] public PollManualStartResult Result { get; set; }

    /// <summary>
    /// Both hint members are nullable and may be absent whatever Result holds.
    /// </summary>
    public BusyPortHint? BusyPortHint { get; set; }
    public string? ConnectionTaker { get; set; }
}
