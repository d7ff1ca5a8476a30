/*
 * Defines enums for polling and modem settings. CommunicationLink and GsmCallType are [Flags] sets
 * of distinct bits, so one value can hold several members; the others hold one choice each.
 * BillingModel, GsmProtocol and InternetProtocol are byte-backed, which limits them to 0–255.
 */
using System;
using System.ComponentModel;
namespace Rallatro.Poll
{
    public enum BillingModel : byte
    {
        PerSecond = 0, 
        PerMinute = 1, 
    }
    public enum CommandTerminationType : int
    {
        None = 0, 
        CR = 1, 
        CRLF = 2, 
        LF = 3, 
        TAB = 4, 
    }
    /// <summary>
    /// Members combine with |: Gsm | Gprs is 4 + 8 = 12, and ToString prints "Gsm, Gprs". None is
    /// the empty set, and HasFlag(None) is true for every value.
    /// </summary>
    [Flags()]
    public enum CommunicationLink : int
    {
        [Description("Неопределено")]
        None = 0, 
        [Description("Прямое подключение")]
        Direct = 1, 
        [Description("Коммутрируемая линия")]
        Dialup = 2, 
        [Description("Сеть GSM")]
        Gsm = 4, 
        [Description("GPRS")]
        Gprs = 8, 
        [Description("Интернет")]
        Ip = 16, 
    }
    [Flags()]
    public enum GsmCallType : int
    {
        [Description("Не используется")]
        None = 0, 
        [Description("Голосовой вызов")]
        Voice = 1, 
        [Description("CSD-вызов")]
        Csd = 2, 
        [Description("SMS-сообщение")]
        Sms = 4, 
    }
    public enum GsmProtocol : byte
    {
        [Description("Определяется модемом")]
        ModemDefined = 0, 
        [Description("v32")]
        v32 = 1, 
        [Description("v110")]
        v110 = 2, 
        [Description("Авто")]
        Auto = 3, 
    }
    public enum InternetProtocol : byte
    {
        [Description("TCP")]
        Tcp = 0, 
        [Description("UDP")]
        Udp = 1, 
    }
    public enum ModemCommand : int
    {
        None = 0, 
        Detect = 1, 
        Dial = 2, 
        HangUp = 3, 
        /// <summary>
        /// The value 4 is unassigned between HangUp and ReceiveVoice.
        /// </summary>
        ReceiveVoice = 5, 
        Reset = 6, 
        SendVoice = 7, 
        ReadStat = 8, 
        ToCommandMode = 9, 
        ToVoiceMode = 10, 
        Echo = 11, 
        InitVoiceMode = 12, 
        ExitReceiveVoice = 13, 
        Answer = 14, 
        Error_Code = 15, 
        AbortDialing = 16, 
        StopVoiceSending = 17, 
    }
}
