using System;
using System.ComponentModel.DataAnnotations.Schema;
using Rallatro.Poll;

namespace Rallatro.Models
{
    /// <summary>
    /// Сессия контроллера в мобильной сети
    /// </summary>
    [Table("GprsControllerSession")]
    public class GprsModemSession
    {
        /// <summary>
        /// Идентификатор сессии
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Идентификатор связанного контроллера
        /// </summary>
        [Column("EquipmentId")]
        public int ControllerId { get; set; }

        /// <summary>
        /// Дата и время начала сессии
        /// </summary>
        public DateTime StartDateTime { get; set; }
        /// <summary>
        /// Дата и время окончания сессии
        /// </summary>
        public DateTime? EndDateTime { get; set; }

        /// <summary>
        /// Измеренный уровень сигнала (0 - 31)
        /// </summary>
        public byte? SignalLevel { get; set; }

        /// <summary>
        /// Дата и время на контроллере
        /// </summary>
        public DateTime? ControllerClock { get; set; }
        /// <summary>
        /// Версия модема
        /// </summary>
        public string HardwareVersion { get; set; }
        /// <summary>
        /// Версия программного обеспечения модема
        /// </summary>
        public string FirmwareVersion { get; set; }
        /// <summary>
        /// IP-адрес сервера, к которому подключился модем
        /// </summary>
        public string RemoteIPAddress { get; set; }

        /// <summary>
        /// Порт сервера, к которому подключился модем
        /// </summary>
        public ushort RemotePort { get; set; }

        /// <summary>
        /// Объем данных, отправленных модемом
        /// </summary>
        public long BytesSent { get; set; }

        /// <summary>
        /// Оставшийся баланс на SIM-карте
        /// </summary>
        public float? Balance { get; set; }

        /// <summary>
        /// Объем полученных модемом данных
        /// </summary>
        public long BytesReceived { get; set; }

        /// <summary>
        /// Идентификатор, прошитый в SIM-карте
        /// </summary>
        public string Iccid { get; set; }

        /// <summary>
        /// Номер активной SIM-карты
        /// </summary>
        public byte? ActiveSim { get; set; }

        /// <summary>
        /// Использовался ли PIN-код
        /// </summary>
        public bool? SimPinEnabled { get; set; }

        /// <summary>
        /// Причина окончания сессии
        /// </summary>
        public GprsSessionEndReason EndReason { get; set; }
    }
}
