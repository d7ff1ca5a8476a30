using Rallatro.Models.Annotations;

namespace Rallatro.Models
{
    /// <summary>
    /// Параметры опроса
    /// </summary>
    [DocIgnore]
    public class SystemParametersPoll
    {
        /// <summary>
        /// Управляет опросом
        /// </summary>
        public bool IsAutoPollEnabled { get; set; }

        /// <summary>
        /// Подробность записи в журнал (0-1)
        /// </summary>
        public byte PollLogLevel { get; set; }

        /// <summary>
        /// Максимальная продолжительность опроса (в минутах)
        /// </summary>
        public byte PollMaxDuration { get; set; }

        /// <summary>
        /// Максимально допустимое расхождение часов на счетчике и компьютере (в минутах)
        /// </summary>
        public int PollMaxTimeDiff { get; set; }

        /// <summary>
        /// Количество попыток связи с прибором
        /// </summary>
        public byte DeviceRequestRetryCount { get; set; }

        /// <summary>
        /// Количество ошибок для блокировки ком-порта (количество циклов опроса)
        /// </summary>
        public byte PollPortBlockErrorCount { get; set; }

        /// <summary>
        /// Время блокировки ком-порта (в минутах)
        /// </summary>
        public byte PollPortBlockTimeout { get; set; }

        /// <summary>
        /// Выполнять коррекцию часов по данным долговременного опроса
        /// </summary>
        public bool TimeCorrectionEnabled { get; set; }

        /// <summary>
        /// Исправлять приборное время, если отклонение превышает указанное значение (в секундах)
        /// </summary>
        public int TimeCorrectionThreshold { get; set; }

        /// <summary>
        /// Не считать ошибкой отсутствие umKeyHasAllData in ReadStatus
        /// </summary>
        public bool IgnoreNotAllDataReadError { get; set; }

        /// <summary>
        /// Кол-во ошибок отключить порт
        /// </summary>
        public byte DisablePortErrorCount { get; set; }

        /// <summary>
        /// Кол-во ошибок перезагрузить порт
        /// </summary>
        public byte RebootPortErrorCount { get; set; }

        /// <summary>
        /// Перезагрузить порт если отсутсвует несущая
        /// </summary>
        public bool NoCarrierToReboot { get; set; }

        /// <summary>
        /// Перезагрузить модем после потери соединения
        /// </summary>
        public bool RebootModemAfterConnectionLost { get; set; }

        /// <summary>
        /// Проверять заводской номер прибора ВКТ7
        /// </summary>
        public bool VerifyVkt7Serial { get; set; }

        /// <summary>
        /// Проверять заводской номер прибора ЭЦЛ300
        /// </summary>
        public bool VerifyEcl300Serial { get; set; }

        /// <summary>
        /// Удалять данные из буфера прибора при опросе по расписанию
        /// </summary>
        public bool DeleteDataOnAutopoll { get; set; }

        /// <summary>
        /// Не опрашивать уже опрошенные приборы при повторном цикле опроса
        /// </summary>
        public bool DontPollSuccessfulDevicesOnRetry { get; set; }
    }
}
