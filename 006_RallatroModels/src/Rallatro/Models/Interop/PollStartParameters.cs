using Rallatro.Core;
using Rallatro.Models;
using Rallatro.Models.Annotations;
using Rallatro.Poll;

namespace Rallatro.Interop
{
    /// <summary>
    /// Notice that a poll session has closed, identified by its id and result code.
    /// </summary>
    public class ClosePollSessionNotifyParameters
    {
        public int Id { get; set; }
        public PollError ResultCode { get; set; }
    }

    public class DisconnectGprsModemNotifyParameters
    {
        public System.Guid ClientId { get; set; }

        /// <summary>
        /// Для типовых шлюзов - перед закрытием отправить устройству команду Stop
        /// </summary>
        public bool SendStopCommand { get; set; }
    }

    public class GetMyPollPortInfoRequestParameters
    {
        /// <summary>
        /// Авторизационный токен, нужен для обратной связи с сервером в ходе опроса
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// Id точки опроса, если null - берется первая из пуллов
        /// </summary>
        [EntityId]
        public int? PortId { get; set; }
    }

    /// <summary>
    /// Everything a poll run needs at start: session and port identity, logging, time-sync rules,
    /// the objects, channels, cells and intervals to read, connection settings and options. For
    /// example, with MaxTimeDiff = 30, a 45-second clock drift triggers a sync and a 20-second
    /// drift does not, unless PerformManualTimeCorrection is set. No member has an initializer, so
    /// the arrays and Options stay null unless assigned. A null Options also means the
    /// LogDeviceMeasurePoints default of true never applies.
    /// </summary>
    public class PollStartParameters
    {
        /// <summary>
        /// Идентификатор сессии опроса.
        /// </summary>
        public int PollSessionId { get; set; }

        /// <summary>
        /// Идентификатор порта опроса.
        /// </summary>
        public int PollPortId { get; set; }

        /// <summary>
        /// Наименование порта опроса.
        /// </summary>
        public string PollPortTitle { get; set; }

        /// <summary>
        /// Название задачи на опрос
        /// </summary>
        public string TaskTitle { get; set; }

        /// <summary>
        /// Уровень логгирования.
        /// </summary>
        public Importance LogLevel { get; set; }

        /// <summary>
        /// Количество повторных запросов к прибору.
        /// </summary>
        public byte DeviceRequestRetryCount { get; set; }

        /// <summary>
        /// Максимальное отклонение даты/времени системы от даты/времени
        /// прибора учета в секундах, при превышении которого часы прибора
        /// учета будут синхронизированы.
        /// </summary>
        public int MaxTimeDiff { get; set; }

        /// <summary>
        /// если true, то время синхронизируется на любую разницу в текущем времени ПУ.
        /// иначе синхронизация происходит в случае, если разница больше <see cref="MaxTimeDiff"/>
        /// </summary>
        public bool PerformManualTimeCorrection { get; set; }


        /// <summary>
        /// Порог для корректировки времени в ПУ при ручной корректировке
        /// </summary>
        public  int TimeCorrectionThreshold { get; set; }

        /// <summary>
        /// Непрерывный опрос текущих показаний.
        /// </summary>
        public bool ContinuousCurrentsPoll { get; set; }

        /// <summary>
        /// Интервал непрерывного опроса текущих показаний.
        /// </summary>
        public int PollInstantInterval { get; set; }

        /// <summary>
        /// Обнаружить параметры прибора автоматически.
        /// </summary>
        public bool DetectDevice { get; set; }

        public bool DebugEnabled { get; set; }

        /// <summary>
        /// Объекты (учета) опроса.
        /// </summary>
        public PollObject[] PollObjects { get; set; }

        /// <summary>
        /// Каналы прибора.
        /// </summary>
        public DeviceChannelObject[] DeviceChannels { get; set; }

        /// <summary>
        /// Интервалы для передачи команд устройству.
        /// </summary>
        public DeviceCellObject[] DeviceCells { get; set; }

        /// <summary>
        /// Сетевой адрес прибора.
        /// </summary>
        public DeviceAddressObject[] DeviceAddress { get; set; }

        /// <summary>
        /// Привязки modbus-параметров.
        /// </summary>
        public ModbusParameterBinding[] ModbusBindings { get; set; }

        /// <summary>
        /// Привязанные сигналы журнала событий ModBus
        /// </summary>
        public ModbusSignalBinding[] ModbusSignalBindings { get; set; }

        public Models.DeviceConfigParam[] ConfigParameters { get; set; }

        /// <summary>
        /// Интервалы дат.
        /// </summary>
        public TimeIntervalObject[] TimeIntervals { get; set; }

        /// <summary>
        /// Параметры соединения
        /// </summary>
        public PollStartConnectionParams Connection { get; set; }

        public ElectricLoadControl ControlLoad { get; set; }

        /// <summary>
        /// Настройки удаленной консоли
        /// </summary>
        public RemoteConsoleParameters RemoteConsole { get; set; }

        /// <summary>
        /// Доп настройки
        /// </summary>
        public PollServiceOptions Options { get; set; }
    }

    /// <summary>
    /// Remote console switches. UseCommLinkLayer here defaults to false, unlike
    /// PollRemoteConsoleRequestParameters, where it starts true. Map it explicitly when copying
    /// between the two.
    /// </summary>
    public class RemoteConsoleParameters
    {
        public bool Enabled { get; set; }
        public bool UseCommLinkLayer { get; set; }
        public bool UseDriver { get; set; }
    }
}
