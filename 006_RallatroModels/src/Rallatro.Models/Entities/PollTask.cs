using Rallatro.Common;
using Rallatro.Core;
using Rallatro.Interop;
using Rallatro.Poll;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Rallatro.Models
{
    /// <summary>
    /// Maps to the PollTask table; Title is stored in the Description column. The attempt window is
    /// in minutes and the next-attempt delay in seconds, so 5 minutes equal 300 seconds.
    /// </summary>
    [Rallatro.Models.Annotations.DocIgnore]
    [System.ComponentModel.DataAnnotations.Schema.Table("PollTask")]
    public class PollTask : IUniqueObject
    {
        /// <summary>
        /// StopRunningTime defaults to a thousand years after the instance is created, in UTC, and
        /// this is read anew for each instance.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Описание
        /// </summary>
        [Column("Description")]
        public string Title { get; set; } = string.Empty;

        /// <summary>
        /// Stored in the ExecutionState column.
        /// </summary>
        [Column("ExecutionState")]
        public PollTaskState State
        {
            get;
            set;
        }

        /// <summary>
        /// Количество попыток
        /// </summary>
        [Range(1, 500)]
        public int MaxAttempts { get; set; } = 1;

        /// <summary>
        /// Номер попытки
        /// </summary>
        public byte Attempt
        {
            // A byte, so it holds 0 to 255. MaxAttempts defaults to 1, the lowest value its Range
            // allows.
            get;
            set;
        }

        /// <summary>
        /// Дата последней попытки запуска сеанса
        /// </summary>
        public System.DateTime? LastAttemptResetDate
        {
            get;
            set;
        }

        /// <summary>
        /// Задержка до след. попытки в минут
        /// </summary>
        public int? AttemptsWindowMinutes { get; set; }

        /// <summary>
        /// Дата начала действия задачи
        /// </summary>
        [Column("StartDatetime")]
        public System.DateTime StartDate
        {
            // Stored in StartDatetime; EndDate below maps to EndDatetime.
            get;
            set;
        }

        /// <summary>
        /// Дата окончания действия задачи
        /// </summary>
        [Column("EndDatetime")]
        public System.DateTime EndDate
        {
            get;
            set;
        }

        /// <summary>
        /// Дата и время последней попытки
        /// </summary>
        public System.DateTime? LastAttemptTime
        {
            // Null when no attempt has been recorded.
            get;
            set;
        }

        /// <summary>
        /// Дата и время завершения последней попытки
        /// </summary>
        public System.DateTime? LastAttemptEndTime
        {
            get;
            set;
        }

        /// <summary>
        /// Код завершения последней попытки
        /// </summary>
        public TaskCompletionCode? LastAttemptResultCode
        {
            get;
            set;
        }

        /// <summary>
        /// Тип задачи на опрос
        /// </summary>
        public PollTaskType Type
        {
            get;
            set;
        }

        /// <summary>
        /// Расписание
        /// </summary>
        public Schedule Schedule { get; set; }

        /// <summary>
        /// Стоп активности опроса в указанное время
        /// </summary>
        public System.DateTime StopRunningTime { get; set; } = System.DateTime.UtcNow.AddYears(1000);

        /// <summary>
        /// Задержка до след. попытки в секундах
        /// </summary>
        public int NextAttemptDelay { get; set; }

        /// <summary>
        /// Приоритет
        /// </summary>
        public PollTaskPriority Priority { get; set; }

        /// <summary>
        /// Идентификатор соединения опроса
        /// </summary>
        public int PollConnectionId
        {
            get;
            set;
        }

        /// <summary>
        /// Список точек учета задачи опроса
        /// </summary>
        public ICollection<PollTaskMeasurePoint> MeasurePoints { get; set; }

        /// <summary>
        /// Режим удаленного сеанса
        /// </summary>
        [Column("RemoteConsoleMode")]
        public bool IsRemoteConsoleMode { get; set; }

        /// <summary>
        /// Идентификатор учетной записи, создавший эту задачу
        /// </summary>
        public int? CreatorAccountId { get; set; }

        /// <summary>
        /// Идекс перехвата последнего сеанса опроса задачи
        /// </summary>
        public int PollInstantInterval
        {
            get;
            set;
        }

        /// <summary>
        /// Загружать только отсутствующие данные
        /// </summary>
        public bool LoadAbsentDataOnly { get; set; }

        /// <summary>
        /// Дата начала интервала для опроса
        /// </summary>
        public System.DateTime? PollIntervalStartDate { get; set; }

        /// <summary>
        /// Дата окончания интервала для опроса
        /// </summary>
        public System.DateTime? PollIntervalEndDate { get; set; }

        /// <summary>
        ///  Идентификатор оборудования для удалённого сеанса
        /// </summary>
        public int? RemoteConsoleDeviceId { get; set; }

        /// <summary>
        ///  Идентификатор типа перехвата для удалённого сеанса true - Перехват уровня связи false - Драйверный перехват
        /// </summary>
        public bool RemoteConsoleUseCommLinkLayer { get; set; }

        /// <summary>
        ///  Признак эмуляции драйвера
        /// </summary>
        public bool RemoteConsoleUseDriver { get; set; }

        /// <summary>
        /// Дополнительные параметры ручного опроса
        /// </summary>
        [NotMapped]
        public ManualPollAdditionalParameters? AdditionalParameters { get; set; }

        public override string ToString()
        {
            // Returns Title, which defaults to an empty string rather than null.
            return this.Title;
        }
    }

    /// <summary>
    /// Точка учета в задаче опроса
    /// </summary>
    [Table("PollTaskMeasurePoint")]
    public class PollTaskMeasurePoint
    {
        /// <summary>
        /// Идентификатор задачи
        /// </summary>
        public int TaskId
        {
            // TaskId and MeasurePointId together identify one measure point within one task.
            get;
            set;
        }

        /// <summary>
        /// Идентификатор точки учета
        /// </summary>
        public int MeasurePointId
        {
            get;
            set;
        }

        /// <summary>
        /// Выполнять коррекцию времени
        /// </summary>
        public bool PerformTimeCorrection
        {
            get;
            set;
        }


        /// <summary>
        /// Маска запрашиваемых данных: тип mask&1 - архивные данные измерительных каналов и тип mask&2 - группы параметров
        /// определенные на оборудовании
        /// </summary>
        public Rallatro.Data.DeviceDataType RequestedDataMask
        {
            // Flags: 1 requests archive channel data, 2 requests parameter groups, and 3 requests
            // both.
            get;
            set;
        }

        /// <summary>
        /// Дата начала архивных данных, с которых должна быть запущена задача на опрос для автоопроса
        /// </summary>
        public System.DateTime? AutoPollStartDate
        {
            // Null when no auto-poll start date is set.
            get;
            set;
        }

        /// <summary>
        /// Позволяет связать точку учета и набор параметров для опроса на оборудовании
        /// </summary>
        public bool IsDefault
        {
            get;
            set;
        }

        /// <summary>
        /// Продолжить ручной опрос с ошибкой, если опрос по умолчанию неуспешен
        /// </summary>
        public bool StartIfDefaultFailed
        {
            get;
            set;
        }

        /// <summary>
        /// Режим непрерывной записи
        /// </summary>
        public bool IsContinuous
        {
            get;
            set;
        }
    }
}
