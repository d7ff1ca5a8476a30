using System;
using Rallatro.Interop;
using Rallatro.Models.Annotations;
using System.ComponentModel.DataAnnotations;

namespace Rallatro.Poll
{
    /// <summary>
    /// Аргументы события опроса
    /// </summary>
    public class PollEventArgs : EventArgs
    {
        /// <summary>
        /// Код события
        /// </summary>
        public PollEventCode EventCode { get; set; }
    }

    /// <summary>
    /// Аргументы события, связанного с программным COM-портом опроса
    /// </summary>
    public class PollPortEventArgs : PollEventArgs
    {
        /// <summary>
        /// Identifier of the poll port the event concerns. Command and port error events inherit
        /// it.
        /// </summary>
        public int PollPortId { get; set; }
    }

    /// <summary>
    /// Result of a modem command on a poll port. Success and ErrorMessage are set independently,
    /// and nothing here ties one to the other.
    /// </summary>
    public class PollPortCommandEventArgs : PollPortEventArgs
    {
        public GsmModemCommand Command { get; set; }
        public bool Success { get; set; }
        public string ErrorMessage { get; set; }
    }


    /// <summary>
    /// Ошибка на этапе создания программного COM-порта опроса
    /// </summary>
    public class CreatePollPortErrorEventArgs : PollPortEventArgs
    {
        public string Description { get; set; }
    }

    /// <summary>
    /// Уровень сотового сигнала
    /// </summary>
    public class ModemSignalLevelEventAgrs : PollPortCommandEventArgs
    {
        /// <summary>
        /// The signal level is stored in three forms that are all filled separately. Nothing in
        /// this type converts between them or checks that they agree.
        /// </summary>
        public int LevelCsq { get; set; }
        public int LevelDbm { get; set; }
        public float LevelPercent { get; set; }
    }

    /// <summary>
    /// Получен ответ на отправленную AT-команду
    /// </summary>
    public class AtCommandResultEventAgrs : PollPortCommandEventArgs
    {
        public string Response { get; set; }
    }

    /// <summary>
    /// Ошибка на этапе идентификации входящего GPRS-соединения
    /// </summary>
    public class GprsIdentifyErrorEventArgs : PollEventArgs
    {
        /// <summary>
        /// Addresses and ports of the incoming connection that failed identification. Ports default
        /// to 0 when they were not filled.
        /// </summary>
        public string RemoteAddr { get; set; }
        public int RemotePort { get; set; }
        public string LocalAddr { get; set; }
        public int LocalPort { get; set; }
        public ModemModel ModemType { get; set; }
        public string ErrorMessage { get; set; }
    }

    /// <summary>
    /// Изменение состояния дискретных входов опроса
    /// </summary>
    public class DiscreteInputEventArgs : PollEventArgs
    {
        /// <summary>
        /// Устройство связи, установившее состояние входов
        /// </summary>
        public int EquipmentId;

        /// <summary>
        /// Предыдущее состояние входов (null, если не установлены)
        /// </summary>
        public uint? PreviousState;
        /// <summary>
        /// Текущее состояние входов
        /// </summary>
        public uint? CurrentState;
    }
}
