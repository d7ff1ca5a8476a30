using System;
using System.ComponentModel;

using Rallatro.Core;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
   /// <summary>
   /// Wire form of a node job. The DisplayName attributes give Russian captions for UI that reads
   /// them. Nullable IDs and FactEndDate mean the link or value is absent.
   /// </summary>
   [RallatroSerializable]
   public class NodeJobObject
   {
      /// <summary>
      /// ID работы на объекте учета.
      /// </summary>
      [DisplayName ("ID работы на объекте учета")]
      public int Id { get; set; }

      /// <summary>
      /// ID объекта учета.
      /// </summary>
      [DisplayName ("ID объекта учета")]
      public int NodeId { get; set; }

      /// <summary>
      /// ID точки учета, к которой относится работа.
      /// </summary>
      [DisplayName ("ID точки учета")]
      public int? MeasurePointId { get; set; }

      /// <summary>
      /// ID учетной записи пользователя, создавшего работу.
      /// </summary>
      [DisplayName ("ID учетной записи создателя")]
      public int? CreatorAccountId { get; set; }

      /// <summary>
      /// ID учетной записи пользователя, которому назначена работа.
      /// </summary>
      [DisplayName ("ID учетной записи исполнителя")]
      public int? PerformerAccountId { get; set; }

      /// <summary>
      /// Дата начала.
      /// </summary>
      [DisplayName ("Дата начала")]
      public DateTime StartDate { get; set; }

      /// <summary>
      /// Планируемая дата завершения.
      /// </summary>
      [DisplayName ("Планируемая дата окончания")]
      public DateTime ScheduledEndDate { get; set; }

      /// <summary>
      /// Фактическая дата завершения.
      /// </summary>
      [DisplayName ("Фактическая дата окончания")]
      public DateTime? FactEndDate { get; set; }

      /// <summary>
      /// Подробное описание работы.
      /// </summary>
      [DisplayName ("Описание")]
      public string Description { get; set; }

      /// <summary>
      /// Краткое наименование.
      /// </summary>
      [DisplayName ("Наименование")]
      public string Title { get; set; }

      /// <summary>
      /// Имя пользователя, создавшего работу.
      /// </summary>
      [DisplayName ("Создатель работы")]
      public string CreatorName { get; set; }

      /// <summary>
      /// Имя пользователя, которому назначена работа.
      /// </summary>
      [DisplayName ("Исполнитель работы")]
      public string PerformerName { get; set; }

      /// <summary>
      /// Состояние работы.
      /// </summary>
      [DisplayName ("Состояние работы")]
      public NodeJobState State { get; set; }

      /// <summary>
      /// Вид работы.
      /// </summary>
      [DisplayName ("Вид работы")]
      public NodeJobType Type { get; set; }
   }
}
