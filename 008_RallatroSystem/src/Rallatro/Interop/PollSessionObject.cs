using System;
using Rallatro.Poll;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
   /// <summary>
   /// Wire form of one poll session. EndDateTime and ResultCode are nullable, so a session may be
   /// sent without an end time or result. DialTime is in seconds.
   /// </summary>
   [RallatroSerializable]
   public class PollSessionObject
   {
      /// <summary>
      /// ID сессии опроса.
      /// </summary>
      public int Id;

      /// <summary>
      /// Тип канала связи, через который проходил опрос.
      /// </summary>
      public CommunicationLink CommLinkType;

      /// <summary>
      /// Дата и время начала сессии.
      /// </summary>
      public DateTime StartDateTime;

      /// <summary>
      /// Дата и время завершения сессии.
      /// </summary>
      public DateTime? EndDateTime;

      /// <summary>
      /// Номер телефона (для портов типа telephone и gprset).
      /// </summary>
      public string PhoneNumber;

      /// <summary>
      /// Код завершения сессии опроса.
      /// </summary>
      public PollError? ResultCode;

      /// <summary>
      /// ID порта, который проводил опрос.
      /// </summary>
      public int PollPortId;

      /// <summary>
      /// ID объекта учета, с которым проводился опрос.
      /// </summary>
      public int NodeId;

      /// <summary>
      /// Количество записанных аудиофайлов.
      /// </summary>
      public byte AudioRecordCount;

      /// <summary>
      /// Время набора номера в секундах.
      /// </summary>
      public float DialTime;

      /// <summary>
      /// ID задания на опрос, породившего эту сессию опроса.
      /// </summary>
      public int TaskId;

      /// <summary>
      /// Название задания на опрос, породившего эту сессию опроса.
      /// </summary>
      public string TaskTitle;
   }
}
