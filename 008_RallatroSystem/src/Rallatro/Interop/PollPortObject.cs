using System;

using Rallatro.Poll;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
   /// <summary>
   /// Wire form of a poll port. GPRS and modem fields matter only for that link type. A zero
   /// SerialPortNumber means not set, and a zero MaxConnectionsCount means unlimited. Null GroupId,
   /// ClientSessionID or BlockTimeout mean no group, a free port and an unblocked port.
   /// </summary>
   [RallatroSerializable]
   public class PollPortObject
   {
      /// <summary>
      /// ID порта опроса.
      /// </summary>
      public int Id;

      /// <summary>
      /// Краткое наименование порта.
      /// </summary>
      public string Title;

      /// <summary>
      /// IP-адрес (для порта типа GPRS).
      /// </summary>
      public string IpAddress;

      /// <summary>
      /// Номер последовательного порта (для портов, подключенных через последовательные порты), 0 - если не задан.
      /// </summary>
      public byte SerialPortNumber;

      /// <summary>
      /// Тип канала связи, подключенного к порту.
      /// </summary>
      public CommunicationLink CommLinkType;

      /// <summary>
      /// Модель модема.
      /// </summary>
      public ModemModel ModemModel;

      /// <summary>
      /// Признак разрешения работы порта.
      /// </summary>
      public bool Enabled;

      /// <summary>
      /// Префикс (в случае использования модема).
      /// </summary>
      public string DialPrefix;

      /// <summary>
      /// IP-адрес для приема входящих соединений (для портов типа GPRS).
      /// </summary>
      public string GprsListenIpAddress;

      /// <summary>
      /// Номер порта для приема входящих соединений (для портов типа GPRS).
      /// </summary>
      public ushort GprsListenPort;

      /// <summary>
      /// Максимально возможное количество соединений, поддерживаемое портом (0 - без ограничений).
      /// </summary>
      public short MaxConnectionsCount;

      /// <summary>
      /// Включена ли запись выходных файлов диагностики порта.
      /// </summary>
      public bool DebugEnabled;

      /// <summary>
      /// Признак прерывания сеанса связи при снятии сигнала DCD.
      /// </summary>
      public bool SoftwareCarrierControl;

      /// <summary>
      /// Комментарии, примечания.
      /// </summary>
      public string Comment;

      /// <summary>
      /// ID группы портов, к которой относится порт или null, если порт не входит ни в одну группу.
      /// </summary>
      public int? GroupId;

      /// <summary>
      /// Наименование группы портов, к которой относится порт или null, если порт не входит ни в одну группу.
      /// </summary>
      public string GroupTitle;

      /// <summary>
      /// ID клиентского сеанса, на котором работает порт или null, если порт свободен.
      /// </summary>
      public int? ClientSessionID;

      /// <summary>
      /// Дата до которой порт заблокирован (null - если не заблокирован).
      /// </summary>
      public DateTime? BlockTimeout;

      /// <summary>
      /// Причина блокировки порта (null - если порт не заблокирован).
      /// </summary>
      public string BlockReason;

      /// <summary>
      /// Количество сеансов связи, проведенных на этом порту.
      /// </summary>
      public int PollSessionCount;

      /// <summary>
      /// Модель биллинга.
      /// </summary>
      public BillingModel BillingModel;

      /// <summary>
      /// Количество бесплатных минут по тарифному плану.
      /// </summary>
      public int TariffPlanIncludedMinutes;

      /// <summary>
      /// Список сессий опроса.
      /// </summary>
      public PollSessionObject[] PollPortSessions;
   }
}
