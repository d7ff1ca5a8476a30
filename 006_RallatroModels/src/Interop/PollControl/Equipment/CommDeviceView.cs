namespace Rallatro.Interop
{
    /// <summary>
    /// Представление устройства сбора данных.
    /// </summary>
    public class CommDeviceView
    {
        /// <summary>
        /// Доступно ли напрямую (если по GPRS, то всегда <c>true</c>).
        /// </summary>
        public bool IsOnline { get; set; }

        /// <summary>
        /// Порт, по которому УСПД доступен для опроса. Задается только в случае, если устройство доступно по прямому подключению (<c>IsOnline</c> = <c>true</c>).
        /// </summary>
        public string PollPortTitle { get; set; }

        /// <summary>
        /// Идентификатор устройства для GPRS соединения (обычно серийный номер).
        /// </summary>
        public string Identifier { get; set; }

        /// <summary>
        /// Imei.
        /// </summary>
        public string Imei { get; set; }
    }
}
