namespace Rallatro.Poll
{
    /// <summary>
    /// Команда, выполняемая коммуникационным оборудованием.
    /// </summary>
    public enum ModemCommand : byte
    {
        /// <summary>
        /// Нет.
        /// </summary>
        None = 0,

        /// <summary>
        /// Определение модема.
        /// </summary>
        Detect = 1,

        /// <summary>
        /// Установка соединения.
        /// </summary>
        Dial = 2,

        /// <summary>
        /// Разрыв соединения.
        /// </summary>
        HangUp = 3,

        /// <summary>
        /// Прием голосового сообщения.
        /// </summary>
        ReceiveVoice = 5,

        /// <summary>
        /// Сброс модема.
        /// </summary>
        Reset = 6,

        /// <summary>
        /// Передача голосового сообщения.
        /// </summary>
        SendVoice = 7,

        /// <summary>
        /// Чтение статистических данных связи.
        /// </summary>
        ReadStat = 8,

        /// <summary>
        /// Переключение в командный режим.
        /// </summary>
        ToCommandMode = 9,

        /// <summary>
        /// Переключение в голосовой режим.
        /// </summary>
        ToVoiceMode = 10,

        /// <summary>
        /// Установка эхо.
        /// </summary>
        Echo = 11,

        /// <summary>
        /// Инициализация режима передачи голосовых сообщений.
        /// </summary>
        InitVoiceMode = 12,

        /// <summary>
        /// Завершение режима приема голосовых сообщений.
        /// </summary>
        ExitReceiveVoice = 13,

        /// <summary>
        /// Ответ на входящий вызов.
        /// </summary>
        Answer = 14,

        /// <summary>
        /// Код ошибки.
        /// </summary>
        Error_Code = 15,

        /// <summary>
        /// Завершение установки соединения.
        /// </summary>
        AbortDialing = 16,

        /// <summary>
        /// Завершение передачи голосового сообщения.
        /// </summary>
        StopVoiceSending = 17,

        /// <summary>
        /// Перезагрузка модема.
        /// </summary>
        Reboot = 18,

        /// <summary>
        /// Получения силы сигнала.
        /// </summary>
        GetSignalLevel = 19
    } 
}
