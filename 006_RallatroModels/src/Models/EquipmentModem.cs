using System.ComponentModel.DataAnnotations.Schema;

namespace Rallatro.Models
{
    /// <summary>
    /// Column names carry a "Modem" prefix, which differs from the property names. IsOnline has no
    /// attribute and maps by its own name.
    /// </summary>
    public class EquipmentModem
    {
        /// <summary>
        /// An IMEI is 15 digits long. Imei itself is not checked against this length here.
        /// </summary>
        public const int ImeiStringLength = 15;

        /// <summary>
        /// Идентификатор модема в системе
        /// </summary>
        [Column("ModemIdentifier")]
        public string Identifier { get; set; }

        /// <summary>
        /// Порт, на котором активирован опрос по данному модему
        /// </summary>
        [Column("ModemPollPortId")]
        public int? PollPortId { get; set; }

        /// <summary>
        /// IMEI модема
        /// </summary>
        [Column("ModemIMEI")]
        public string Imei { get; set; }

        /// <summary>
        /// Модем опрашивается в данный момент
        /// </summary>
        public bool IsOnline { get; set; }

        /// <summary>
        /// Поддерживать соединение
        /// </summary>
        [Column("ModemEnableKeepAlive")]
        public bool EnableKeepAlive { get; set; }
    }
}
