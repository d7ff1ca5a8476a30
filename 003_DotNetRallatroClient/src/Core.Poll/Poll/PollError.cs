/*
 * Defines the result codes of a poll session as short values, from 0 for success, through
 * connection, device and session failures, up to 253–255. Each named code except the three
 * Reserved ones carries a Description attribute with its Russian display text. Numbers are set
 * explicitly and skip 3 and 19, so adding a member never shifts the others.
 */
using System.ComponentModel;

namespace Rallatro.Poll;

/// <summary>
/// Коды ошибок и состояний сеанса опроса.
/// </summary>
public enum PollError : short
{
    /// <summary>
    /// Zero is the only code for a successful session, and it is also the enum's default value.
    /// </summary>
    [Description("Успешное завершение сеанса опроса")]
    None = 0,

    [Description("Ошибка при открытии коммуникационного порта")]
    CONN_OPEN_PORT = 1,

    [Description("Ошибка инициализации коммуникационного оборудования")]
    CONN_INIT_COMM_EQUIPMENT = 2,

    [Description("Ошибка при установке соединения - неверные параметры соединения")]
    CONN_INVALID_DIAL_PARAMS = 4,

    [Description("Нет сигнала в линии связи.")]
    CONN_NO_DIALTONE = 5,

    [Description("Нет ответа от коммуникационного оборудования удаленной стороны")]
    CONN_NO_ANSWER = 6,

    [Description("Линия занята")]
    CONN_BUSY = 7,

    [Description("Не удалось установить связь с коммуникационным оборудованием удаленной стороны")]
    CONN_NO_CARRIER = 8,

    /// <summary>
    /// Reserved_1, Reserved_2 and Reserved_3 have no Description attribute, so reading that
    /// attribute finds nothing for them.
    /// </summary>
    Reserved_1 = 9,

    Reserved_2 = 10,

    [Description("Нет связи с устройством")]
    DEV_NOT_CONNECTED = 11,

    [Description("Неправильные параметры устройства")]
    DEV_INVALID_CONFIG = 12,

    Reserved_3 = 13,

    [Description("Разница времени между устройством и системой превышает допустимую")]
    DEV_INVALID_DATETIME = 14,

    [Description("Таймаут установки соединения с удаленной стороной")]
    CONN_TIMEOUT = 15,

    [Description("Ошибка чтения данных с устройства")]
    DEV_READ_ERROR = 16,

    [Description("Считаны не все данные")]
    DEV_NOT_ALL_DATA_READ = 17,

    [Description("Нет ответа от устройства")]
    DevNoResponse = 18,

    [Description("Остановка Службы опроса")]
    POLLHOST_SHUTDOWN = 20,

    [Description("Обрыв связи")]
    CARRIER_LOST = 21,

    [Description("Завершение сеанса связи по запросу удаленной стороны")]
    REMOTE_DISCONNECT = 22,

    [Description("Превышена максимальная продолжительность опроса")]
    SESSION_TIMEOUT = 23,

    [Description("Опрос прекращен оператором")]
    OPERATOR_ABORT = 24,

    [Description("Непредвиденная ошибка. Причина ошибки указана в журнале опроса")]
    Unexpected = 25,

    [Description("Исчерпано максимальное количество повторов запроса при ошибке")]
    RequestTriesExpired = 26,

    [Description("Устройство не поддерживается")]
    UnsupportedDevice = 27,

    [Description("GPRS-модем уже отключен")] 
    GprsModemDisconnected = 28,

    [Description("Оборудование уже опрашивается другим сеансом опроса")]
    PollEquipmentBusy = 29,

    [Description("Исчерпано максимальное количество сеансов опроса на сегодня")]
    MaxPollSessionsExhausted = 30,

    /// <summary>
    /// The last three codes sit at the top of the byte range, 253 to 255, apart from the 0–30
    /// block.
    /// </summary>
    [Description("Ошибка при сохранении данных")]
    SAVEDATA_ERROR = 253,

    [Description("Потеряна связь со службой опроса")]
    ABANDONED_SESSION = 254,

    [Description("Отмена опроса сервером при отключении службы опроса")]
    CLIENT_DISCONNECT = 255
}
