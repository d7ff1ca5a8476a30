using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Rallatro.Common;
using Rallatro.Core;
using Rallatro.Data;
using Rallatro.Http.Poll;
using Rallatro.Interop;
using Models = Rallatro.Models;

namespace Rallatro.Poll
{
    /// <summary>
    /// Задание опроса.
    /// </summary>
    public class PollTask : ServerUniqueObject, ICaching, INotifyPropertyChanged
    {
        /// <summary>
        /// Most getters read straight from this model, so UpdateExecutionState and SetPriority
        /// change what they return.
        /// </summary>
        private readonly Models.PollTask model;

        private MeasurePoint[] measurePointsCache;
        private Equipment[] equipmentCache;

        /// <summary>
        /// Состояние.
        /// </summary>
        public PollTaskState State
        {
            get { return model.State; }
        }

        /// <summary>
        /// Название задания опроса.
        /// </summary>
        public string Title
        {
            get { return model.Title; }
        }

        /// <summary>
        /// Тип задания опроса.
        /// </summary>
        public PollTaskType Type
        {
            get { return model.Type; }
        }

        /// <summary>
        /// Признак того, что задание является заданием автоопроса, т.е. имеет тип <see cref="PollTaskType.Auto_General"/> или
        /// <see cref="PollTaskType.Auto_Fast"/>.
        /// </summary>
        public bool IsAutoPoll
        {
            get { return Type == PollTaskType.Auto; }
        }

        /// <summary>
        /// Приоритет задания опроса.
        /// </summary>
        public PollTaskPriority Priority
        {
            get { return model.Priority; }
        }

        /// <summary>
        /// Попытка опроса.
        /// </summary>
        public byte Attempt
        {
            get { return model.Attempt; }
        }

        /// <summary>
        /// Максимальное число попыток опроса.
        /// </summary>
        public int MaxAttempts
        {
            get { return model.MaxAttempts; }
        }

        /// <summary>
        /// Код результата последней попытки опроса.
        /// </summary>
        public TaskCompletionCode? LastAttemptResultCode
        {
            get { return model.LastAttemptResultCode; }
        }

        /// <summary>
        /// Время старта последней попытки опроса.
        /// </summary>
        public DateTime? LastAttemptTime
        {
            get { return model.LastAttemptTime; }
        }

        /// <summary>
        /// Время окончания последней попытки опроса.
        /// </summary>
        public DateTime? LastAttemptEndTime
        {
            get { return model.LastAttemptEndTime; }
        }

        /// <summary>
        /// Начальное время выполнения задания (последней попытки опроса).
        /// </summary>
        public DateTime StartDate
        {
            get { return model.StartDate; }
        }

        /// <summary>
        /// Конечное время  выполнения задания (последней попытки опроса).
        /// </summary>
        public DateTime EndDate
        {
            get { return model.EndDate; }
        }

        /// <summary>
        /// Параметры расписания опроса.
        /// </summary>
        public Core.Schedule Schedule { get; private set; }

        /// <summary>
        /// Объект класса <see cref="Node"/>, который описывает узел учёта, к которому относится текущее задание опроса.<br/>
        /// Если задание опроса не принадлежит ни одному из зарегистрированных в системе узлов учёта, свойство содержит
        /// значение null.
        /// </summary>
        public Node Node { get; private set; }

        /// <summary>
        /// ID подключения к ресурсу опроса.<br/>
        /// -1 если не задано.
        /// </summary>
        public int PollConnectionId
        {
            get { return model.PollConnectionId; }
        }

        /// <summary>
        /// Параметры точек учета.
        /// </summary>
        public PollTaskMeasurePointProperties[] MeasurePointProperties { get; }

        /// <summary>
        /// Канал связи.
        /// </summary>
        public CommunicationLink LinkType { get; internal set; }

        /// <summary>
        /// Создаёт новый экземпляр класса.
        /// </summary>
        /// <param name="model">Свойства задания.</param>
        /// <param name="node">Узел учёта, к которому принадлежит задание опроса; либо null, если
        /// узел учёта не зарегистрирован в системе.</param>
        /// <param name="server">Сервер учёта.</param>
        internal PollTask(Models.PollTask model, Node node, RallatroServer server)
            : base(model.Id, server)
        {
            this.model = model;
            // Enabled is set on the model before the Schedule wrapper is built. The schedule is
            // always enabled, whatever value the server sent.
            model.Schedule.Enabled = true;
            Schedule = new Core.Schedule(model.Schedule);
            Node = node;
            // Built once at construction. Later changes to model.MeasurePoints are not reflected
            // here.
            MeasurePointProperties = model.MeasurePoints.Select(x => new PollTaskMeasurePointProperties(x.MeasurePointId, x.RequestedDataMask)).ToArray();
        }

        /// <summary>
        /// Возвращает список сеансов опроса, связанных с этим заданием.
        /// </summary>
        public Task<PollSession[]> GetPollSessionList()
        {
            return Server.PollSessions.GetListByTaskId(Id);
        }

        
        /// <summary>
        /// Обновляет отслеживаемые свойства задания опроса.
        /// </summary>
        /// <param name="stateInfo">Свойства для обновления.</param>
        public void UpdateExecutionState(PollTaskStateChangedNotifyParams stateInfo)
        {
            // All fields are written before any notification. A handler reading one property
            // therefore already sees the others updated.
            model.Attempt = stateInfo.Attempt;
            model.StartDate = stateInfo.StartDateTime;
            model.EndDate = stateInfo.EndDateTime;
            model.State = stateInfo.State;
            model.LastAttemptTime = stateInfo.LastAttemptTime;
            model.LastAttemptEndTime = stateInfo.LastAttemptEndTime;
            // The server value is cast to TaskCompletionCode?; null stays null.
            model.LastAttemptResultCode = (TaskCompletionCode?) stateInfo.LastAttemptResultCode;

            // The names must match the property names exactly, or bound listeners will not
            // refresh.
            OnPropertyChanged("Attempt");
            OnPropertyChanged("StartDate");
            OnPropertyChanged("EndDate");
            OnPropertyChanged("State");
            OnPropertyChanged("LastAttemptTime");
            OnPropertyChanged("LastAttemptEndTime");
            OnPropertyChanged("LastAttemptResultCode");
        }

        /// <summary>
        /// Событие "Значение свойства изменилось".
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // With no subscribers nothing is raised.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        
        /// <summary>
        /// Возвращает коллекцию точек учёта, включённых в задание опроса.
        /// </summary>
        public async Task<MeasurePoint[]> GetMeasurePoints()
        {
            // The list is fetched on the first call and then reused until ClearCache.
            if (measurePointsCache == null)
                measurePointsCache = await Server.MeasurePoints.GetListAsync(model.MeasurePoints.Select(x => x.MeasurePointId));
            return measurePointsCache;
        }

        /// <summary>
        /// Возвращает перечень оборудования для опроса.
        /// </summary>
        public async Task<Equipment[]> GetEquipment()
        {
            if (equipmentCache == null)
            {
                // Measure points without a device are skipped, so this list can be shorter than
                // the measure point list. It is built from the measure point cache, filling that
                // cache if needed.
                var equipmentIdList = (await GetMeasurePoints()).Where(x => x.Model.DeviceId != null).Select(x => x.Model.DeviceId.Value);
                equipmentCache = await Server.Equipment.GetListAsync(equipmentIdList);
            }     
            return equipmentCache;
        }
       
        /// <summary>
        /// Очищает кэш свойств.
        /// </summary>
        public void ClearCache()
        {
            // Both caches are cleared together because the equipment list is derived from the
            // measure points.
            measurePointsCache = null;
            equipmentCache = null;
        }

        /// <summary>
        /// Запускает задание принудительного опроса в случае, если оно находится в состоянии <see cref="PollTaskState.Ready"/>.
        /// </summary>
        /// <exception cref="ServerException">Ошибка сервера.</exception>
        /// <exception cref="InvalidOperationException">Задание не находится в состоянии <see cref="PollTaskState.Ready"/>.</exception>
        public Task StartAsync()
        {
            // The check uses the locally held state, which changes only through
            // UpdateExecutionState. The method is not async, so the exception is thrown at the
            // call, not through the returned task.
            if (State != PollTaskState.Ready)
                throw new InvalidOperationException("Задание не находится в состоянии готовности.");
            
            return Client.StartPollTask(Id.ToId());
        }

        /// <summary>
        /// Останавливает опрос в случае, если указанное задание находится в состоянии <see cref="PollTaskState.InProgress"/>.
        /// </summary>
        /// <exception cref="ServerException">Ошибка сервера.</exception>
        /// <exception cref="InvalidOperationException">Задание имеет состояние, отличное от состояния "Выполняется опрос".</exception>
        public Task StopAsync()
        {
            // Only Executing passes. As in StartAsync, the exception is thrown at the call itself.
            if (State != PollTaskState.Executing)
                throw new InvalidOperationException("Задание не находится в состоянии выполнения.");
            return Client.StopPollTask(Id.ToId());
        }
        
        /// <summary>
        /// Удаляет задание опроса.
        /// </summary>
        /// <exception cref="ServerException">Ошибка сервера.</exception>
        /// <exception cref="NotSupportedException">Задание опроса имеет тип отличный от <see cref="PollTaskType.Forced"/>.</exception>
        public Task DeleteAsync()
        {
            // Non-Forced tasks throw before any request is sent.
            if (Type != PollTaskType.Forced)
                throw new NotSupportedException("Поддерживается только удаление заданий с типом Forced.");
            return Client.DeleteForcedPollTask(Id.ToId());
        }
        

        /// <summary>
        /// Устанавливает новый приоритет опроса указанного задания.
        /// </summary>
        /// <param name="priority">Приоритет опроса.</param>
        public async Task SetPriority(PollTaskPriority priority)
        {
            // An unchanged priority sends no request. The model is updated only after the server
            // call completes, so a failed call keeps the old priority and raises no event.
            if (Priority != priority)
            {
                await Client.SetPollTaskPriority(Id.ToId(), priority);
                model.Priority = priority;
                OnPropertyChanged("Priority");
            }
        }

    }
}
