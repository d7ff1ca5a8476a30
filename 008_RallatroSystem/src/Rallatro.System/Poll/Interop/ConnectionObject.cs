using Rallatro.Core;
using Rallatro.Poll;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Содержит информацию о соединении с контроллерами.
    /// </summary>
    [RallatroSerializable]
    public class ConnectionObject
    {
        /// <summary>
        /// Уникальный идентификатор объекта.
        /// </summary>
        public int Id;

        /// <summary>
        /// Идентификатор порта сбора данных.
        /// </summary>
        public int? PollPortId = null;

        /// <summary>
        /// Наименование соединения.
        /// </summary>
        public string Title;

        /// <summary>
        /// Тип подключения (кабельное прямое, телефонное, GSM и т. д.).
        /// </summary>
        public CommunicationLink CommLinkType;

        /// <summary>
        /// Резервный канал.
        /// </summary>
        public bool IsBackup;

        /// <summary>
        /// Номер телефона или GSM* для связи с контроллерами.
        /// </summary>
        public string DialNumber = "";

        /// <summary>
        /// Соединение по сети.
        /// </summary>
        public bool IsNetwork;

        /// <summary>
        /// Интервал таймаута операций, с.
        /// </summary>
        public short ConnectionTimeout;

        /// <summary>
        /// Удаленный хост.
        /// </summary>
        public string RemoteHost = "";

        /// <summary>
        /// Порт удаленного хоста.
        /// </summary>
        public ushort RemotePort;

        /// <summary>
        /// Эмуляция работы модема.
        /// </summary>
        public bool ImitateModem;

        /// <summary>
        /// Скорость порта, бит/с.
        /// </summary>
        public int PortSpeed;

        /// <summary>
        /// Параметры управления цепями обмена модема (USB).
        /// </summary>
        public FlowControl FlowControl;

        /// <summary>
        /// Код синтаксиса протокола Hayes, используемого при работе с модемом.
        /// </summary>
        public byte Protocol;

        /// <summary>
        /// Признак "Контроль сигнала ""КП""".
        /// </summary>
        public bool DetectVoiceEnabled;

        /// <summary>
        /// Количество попыток контроля.
        /// </summary>
        public byte DetectVoiceAttempts;

        /// <summary>
        /// Длительность, с.
        /// </summary>
        public float DetectVoiceTune;

        /// <summary>
        /// Идентификатор голосового сообщения для набора контроллера.
        /// </summary>
        public int? VoiceMessageId = null;

        /// <summary>
        /// Порт для подключения контроллера через GSM.
        /// </summary>
        public ushort GprsConnectPort;

        /// <summary>
        /// IP-адрес для подключения контроллера через GSM.
        /// </summary>
        public string GprsConnectIPAddress = "";

        /// <summary>
        /// Идентификатор контроллера на центральном сервере для подключения через GSM.
        /// </summary>
        public string GprsIdentifier = "";

        /// <summary>
        /// Модель подключаемого контроллера
        /// </summary>
        public ControllerModel? ControllerTypeId = null;

        /// <summary>
        /// Заводской номер
        /// </summary>
        public string ControllerSerialNumber = "";

        /// <summary>
        /// Пароль
        /// </summary>
        public string ControllerPassword = "";

        /// <summary>
        /// Идентификатор порта, через который производится подключение контроллера.
        /// </summary>
        public int? ControllerPortId = null;

        /// <summary>
        /// Идентификатор настроек порта, технологии обмена и частоты.
        /// </summary>
        public int? ControllerPortSettingsId = null;

        /// <summary>
        /// Тип вызова для подключения контроллера по GSM.
        /// </summary>
        public GsmCallType GprsCallType;

        /// <summary>
        /// Признак автоматического отключения от GSM после окончания обмена с контроллером.
        /// </summary>
        public bool GprsAutoDisconnect;

        /// <summary>
        /// Набор идентификаторов абонентских устройств
        /// </summary>
        public int[] NodeEquipmentIdList;
    }
}
