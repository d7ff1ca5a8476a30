using System;
using System.ComponentModel;
using System.Net;
using System.Net.Sockets;

using Rallatro.Networking;
using Rallatro.Poll;
using Rallatro.Serialization;
using Rallatro.Interop;
using Rallatro.Common;

namespace Rallatro.Core
{
	/// <summary>
	/// Представляет коммуникационный контроллер.
	/// </summary>
	public sealed class Controller : ServerUniqueObject, INotifyPropertyChanged
	{
		/// <summary>
		/// Максимально допустимая длина серийного номера контроллера в символах.
		/// </summary>
		public const int MaxSerialNumberLength = 32;
		
		/// <summary>
		/// Максимально допустимая длина идентификатора GPRS-контроллера.
		/// </summary>
		public const int MaxIdentifierLength = 32;
		
		/// <summary>
		/// Максимально допустимая длина пароля GPRS-контроллера.
		/// </summary>
		public const int MaxPasswordLength = 20;
		
		/// <summary>
		/// Максимально допустимая длина комментария к контроллеру.
		/// </summary>
		public const int MaxCommentLength = 1000;

		/// <summary>
		/// Возвращает объект <see cref="Node"/>, описывающий расположение контроллера в дереве объектов.
		/// </summary>
		public Node Node { get; private set; }

		/// <summary>
		/// The id-based constructor writes this field directly, so only values set through the Type
		/// setter have passed its null check.
		/// </summary>
		ControllerType controllerType;
		
		/// <summary>
		/// Возвращает или устанавливает тип контроллера.
		/// </summary>
		public ControllerType Type
		{
			get { return controllerType; }
			// A change raises PropertyChanged with a null property name, which binding clients
			// treat as "all properties changed". It also marks the controller modified.
			set
			{
				EnsureNotDeleted();
				if (value == null)
					throw new ArgumentNullException("value");

				controllerType = value;
				this.SetModified();
			}
		}
		
		string serialNumber;
		
		/// <summary>
		/// Возвращает или устанавливает серийный номер контроллера.
		/// </summary>
		public string SerialNumber
		{
			get { return serialNumber; }
			set
			{
				EnsureNotDeleted();
				if (value == null)
					throw new ArgumentNullException("value");
				// Whitespace-only values are rejected, but the value is stored untrimmed. The
				// length limit counts the untrimmed characters, so " A " counts as 3.
				if (value.Trim().Length == 0)
					throw new ArgumentException("Серийный номер не может быть пустым.", "value");
				if (value.Length > MaxSerialNumberLength)
					throw new ArgumentException(string.Format("Длина серийного номера не может превышать {0} символов.", MaxSerialNumberLength), "value");

				serialNumber = value;
				this.SetModified();
			}
		}

		PollPort pollPort;
		
		/// <summary>
		/// Возвращает или устанавливает порт опроса, через который будут выполняться коммуникации с данным
		/// контроллером. Значение <see langword="null"/> означает, что драйвер контроллера и его установки подключения
		/// определит автоматически в зависимости от того, какой интерфейс связи доступен.
		/// </summary>
		public Rallatro.Poll.PollPort PollPort
		{
			get { return pollPort; }
			set
			{
				EnsureNotDeleted();
				// Null is accepted and means automatic selection. Any non-null port must use the
				// GPRS link.
				if (value != null && value.CommLinkType != CommunicationLink.Gprs)
					throw new ArgumentException("Порт опроса должен иметь канал связи GPRS.", "value");
				
				pollPort = value;
				this.SetModified("PollPort");
			}
		}
		
		string identifier = "";
		
		/// <summary>
		/// Возвращает или устанавливает идентификатор подключения для <see cref="CommunicationLink.Gprs">GPRS</see>.
		/// </summary>
		public string Identifier
		{
			get { return identifier; }
			set
			{
				EnsureNotDeleted();
				// Unlike Password and Comment, null is accepted here and stored as is.
				if (value != null && value.Length > MaxIdentifierLength)
					throw new ArgumentException(string.Format("Длина идентификатора не может превышать {0} символов.", MaxIdentifierLength), "value");
				
				identifier = value;
				this.SetModified("Identifier");
			}
		}
		
		string password = "";
		
		/// <summary>
		/// Возвращает или устанавливает пароль подключения для <see cref="CommunicationLink.Gprs">GPRS</see>.
		/// </summary>
		public string Password
		{
			get { return password; }
			set
			{
				EnsureNotDeleted();
				if (value == null)
					throw new ArgumentNullException("value");
				if (value.Length > MaxPasswordLength)
					throw new ArgumentException(string.Format("Длина пароля не может превышать {0} символов.", MaxPasswordLength), "value");
				
				password = value;
				this.SetModified("Password");
			}
		}
		
		string comment = "";
		
		/// <summary>
		/// Возвращает или устанавливает текст комментария, сохраненного для контроллера.
		/// </summary>
		public string Comment
		{
			get { return comment; }
			set
			{
				EnsureNotDeleted();
				if (value == null)
					throw new ArgumentNullException("value");
				if (value.Length > MaxCommentLength)
					throw new ArgumentException(string.Format("Длина комментария не может превышать {0} символов.", MaxCommentLength), "value");

				comment = value;
				this.SetModified("Comment");
			}
		}
		
		/// <summary>
		/// Возвращает IMEI, определенный по модему контроллера при последней возможности.
		/// </summary>
		public string Imei { get; private set; }

		bool isOnline;
		
		/// <summary>
		/// Возвращает <see langword="true"/>, если этот GPRS-контроллер в настоящее время подключен.
		/// Для каналов связи, отличных от GPRS, данное свойство всегда имеет значение <see langword="false"/>.
		/// Это свойство доступно только для чтения.
		/// </summary>
		public bool IsOnline
		{
			get { return isOnline; }
			// Notifies on every assignment, even when the value does not change.
			private set { isOnline = value; this.OnPropertyChanged("IsOnline"); }
		}
		
		GprsControllerSession lastGprsSession;
		
		/// <summary>
		/// Возвращает информацию о последнем подключении контроллера, если тот поддерживает GPRS.
		/// При частом опросе, данный объект имеет сильно неактуальные сведения, поэтому рекомендуется
		/// периодически вызывать метод <see cref="Controller.GetGprsSessions">GetGprsSessions</see>
		/// для обновления информации.
		/// 
		/// Это свойство доступно только для чтения, <see langword="null"/> означает, что данный контроллер
		/// не подключался ни разу.
		/// </summary>
		public GprsControllerSession LastGprsSession
		{
			get { return lastGprsSession; }
			internal set { lastGprsSession = value; this.OnPropertyChanged("LastGprsSession"); }
		}
		
		GprsControllerStatistics statistics;
		
		/// <summary>
		/// Возвращает общую статистику для GPRS-контроллера.
		/// </summary>
		public GprsControllerStatistics Statistics
		{
			get { return statistics; }
			internal set { statistics = value; this.OnPropertyChanged("Statistics"); }
		}

		/// <summary>
		/// Constructor for a new controller. It goes through the validating setters, so bad
		/// arguments throw and the controller starts with IsModified set to true.
		/// </summary>
		internal Controller(Node node, ControllerType controllerType, string serialNumber, RallatroServer server)
			: base(server)
		{
			if (node == null)
				throw new ArgumentNullException("node");
			
			this.Node = node;
			
			this.Type = controllerType;
			this.SerialNumber = serialNumber;
		}
		
		/// <summary>
		/// Constructor for data loaded from the server. Fields are assigned directly, skipping
		/// validation and leaving IsModified false. IsOnline goes through its setter, but no
		/// handler can be attached yet, so nothing is raised.
		/// </summary>
		internal Controller(int id, Node node, ControllerType controllerType, string serialNumber,
		                    Rallatro.Poll.PollPort pollPort, string gprsIdentifier, string password, string comment,
		                    string imei, bool isOnline, RallatroServer server)
			: base(id, server)
		{
			this.Node = node;
			this.controllerType = controllerType;
			this.serialNumber = serialNumber;
			this.pollPort = pollPort;
			this.identifier = gprsIdentifier;
			this.password = password;
			this.comment = comment;
			this.Imei = imei;
			this.IsOnline = isOnline;
		}
		
		/// <summary>
		/// Получает список сессий подключения, зафиксированных для данного GPRS-контроллера
		/// за указанное время.
		/// </summary>
		public GprsControllerSession[] GetGprsSessions(DateTime startDate, DateTime endDate)
		{
			// Runs the asynchronous variant with no callback and hands back its result through
			// EndOperation.
			AsyncOperation<GprsControllerSession[]> operation = GetGprsSessionsAsync(startDate, endDate, null , null);
			return operation.EndOperation();
		}
		
		/// <summary>
		/// Начинает асинхронное получение списка сессий подключения, зафиксированных для этого контроллера
		/// за указанное время.
		/// </summary>
		public AsyncOperation<GprsControllerSession[]> GetGprsSessionsAsync(DateTime startDate, DateTime endDate, AsyncOperationCallback callback, object userState)
		{
			// check arguments
			if (!ArgumentsChecker.CheckSqlDateTime(startDate))
				ThrowHelper.ThrowInvalidDateTimeException(startDate, "startDate");
			// Both bounds must fit the database datetime range. Equal start and end dates are
			// allowed.
			if (!ArgumentsChecker.CheckSqlDateTime(endDate))
				ThrowHelper.ThrowInvalidDateTimeException(endDate, "endDate");
			if (startDate > endDate)
				ThrowHelper.ThrowStartDateIsGreaterThanEndDateException(startDate, endDate);
			
			// get list
			GetGprsControllerSessionsRequestParameters getRequest = new GetGprsControllerSessionsRequestParameters();
			getRequest.ControllerId = this.Id;
			getRequest.StartDate = startDate;
			getRequest.EndDate = endDate;
			
			// execute asynchronously
			AsyncOperation<GprsControllerSession[]> operation = new AsyncOperation<GprsControllerSession[]>(callback,
			                                                                                                userState,
			                                                                                                this.Server.SynchronizeInvoke);
			// If the request cannot be sent, the operation is cleaned up and the exception goes to
			// the caller. The caller never receives an operation that cannot complete.
			try
			{
				Server.ExecuteRequestAsyncInternal(RequestCode.GetGprsControllerSessions,
				                                   SerializationHelper.ToPropertyBag(getRequest),
				                                   this.GetGprsSessionsAsyncCallback,
				                                   operation);
			}
			catch
			{
				operation.Cleanup();
				throw;
			}
			
			return operation;
		}
		
		void GetGprsSessionsAsyncCallback(AsyncOperation asyncOperation)
		{
			// UserState here is the public operation passed to ExecuteRequestAsyncInternal above.
			AsyncOperation<GprsControllerSession[]> operation = (AsyncOperation<GprsControllerSession[]>)asyncOperation.UserState;
			GprsControllerSession[] result;
			try
			{
        		PropertyBag answer = ((ExecuteRequestAsyncOperation)asyncOperation).EndExecuteRequest();

        		// parse parameters
        		GetGprsControllerSessionsResponseParameters parameters = (GetGprsControllerSessionsResponseParameters)SerializationHelper.FromPropertyBag(answer);

			    // create new sessions array from interop objects
				result = CreateGprsControllerSessionArrayFromInteropObject(parameters.Sessions);
			}
			catch (Exception ex)
			{
				// Any failure completes the operation with that exception instead of escaping on
				// the callback thread. This includes transport errors, a wrong response type and
				// an unparsable IP address. The return keeps SetCompleted to a single call.
				operation.SetCompleted(ex, null);
				return;
			}

			// Kept outside the try, so an exception raised inside SetCompleted is not caught and
			// reported as a second completion.
			operation.SetCompleted(null, result);
		}

		/// <summary>
		/// Инициирует звонок для GPRS-контроллера.
		/// </summary>
		public void GprsCall()
		{
			AsyncAction operation = this.GprsCallAsync(null, null);
			operation.EndAction();
		}
		
		/// <summary>
		/// Начинает асинхронное инициирование звонка для GPRS-контроллера.
		/// </summary>
		public AsyncAction GprsCallAsync(AsyncOperationCallback callback, object userState)
		{
			// Checked in this order: GPRS in the link mask, then call support, then the locally
			// held online state. Type must be non-null here.
			if (!this.Type.CommLinkMask.HasFlag(CommunicationLink.Gprs))
				throw new NotSupportedException("Вызов возможен только для GPRS-контроллеров.");
			if (this.Type.SupportedCallTypes == CallTypes.None)
				throw new NotSupportedException("Котнроллер не поддерживает вызов.");
			// This uses the IsOnline value held on the client, so the server request is not even
			// sent when the cached state says connected.
			if (this.IsOnline)
				throw new InvalidOperationException("Контроллер уже подключен.");
			
			var request = new CallGprsControllerRequestParameters();
			request.ControllerId = this.Id;
			
			AsyncAction operation = new AsyncAction(callback, userState, this.Server.SynchronizeInvoke);
			
			try
			{
				Server.ExecuteRequestAsyncInternal(RequestCode.CallGprsController,
				                                    SerializationHelper.ToPropertyBag(request),
				                                    this.GprsCallDisconnectCallback,
				                                    operation);
			}
			catch
			{
				operation.Cleanup();
				throw;
			}
			
			return operation;
		}
		
		/// <summary>
		/// Отключает GPRS-контроллер, если тот в настоящее время подключен. Установленное подключение
		/// для установки интерфейса через модем будет завершено, но если контроллер подключен локально через Ethernet,
		/// то никаких эффектов от применения данной команды не будет (подключение сохранится).
		/// </summary>
		public void GprsDisconnect()
		{
			AsyncAction operation = this.GprsDisconnectAsync(null, null);
			operation.EndAction();
		}
		
		/// <summary>
		/// Начинает асинхронное отключение GPRS-контроллера, если тот в настоящее время подключен.
		/// </summary>
		public AsyncAction GprsDisconnectAsync(AsyncOperationCallback callback, object userState)
		{
			if (!this.Type.CommLinkMask.HasFlag(CommunicationLink.Gprs))
				throw new NotSupportedException("Отключение возможно только для GPRS-контроллеров.");
			// Unlike a call, disconnecting does not check SupportedCallTypes.
			if (!this.IsOnline)
				throw new InvalidOperationException("Контроллер сейчас не подключен.");
			
			var request = new DisconnectGprsControllerRequestParameters();
			request.ControllerId = this.Id;
			
			AsyncAction operation = new AsyncAction(callback, userState, this.Server.SynchronizeInvoke);
			
			try
			{
				Server.ExecuteRequestAsyncInternal(RequestCode.DisconnectGprsController,
				                                   SerializationHelper.ToPropertyBag(request),
				                                   this.GprsCallDisconnectCallback,
				                                   operation);
			}
			catch
			{
				operation.Cleanup();
				throw;
			}
			
			return operation;
		}
		
		/// <summary>
		/// Shared by call and disconnect. The response carries no result, only an optional error
		/// message, which becomes a RallatroException on the operation.
		/// </summary>
		void GprsCallDisconnectCallback(AsyncOperation asyncOperation)
		{
			AsyncAction operation = (AsyncAction)asyncOperation.UserState;
			try
			{
        		PropertyBag bag = ((ExecuteRequestAsyncOperation)asyncOperation).EndExecuteRequest();
				string errorMessage = SerializationHelper.GetErrorMessage(bag);
				if (errorMessage != null)
        		{
					RallatroException ex = new RallatroException(errorMessage);
        			operation.SetCompleted(ex, null);
        			return;
        		}
			}
			catch (Exception ex)
			{
				operation.SetCompleted(ex, null);
				return;
			}

			operation.SetCompleted(null, null);
		}

		/// <summary>
		/// Keeps the input order: element i of the result comes from element i of objArray. An
		/// empty array gives an empty result.
		/// </summary>
		internal static GprsControllerSession[] CreateGprsControllerSessionArrayFromInteropObject(GprsControllerSessionObject[] objArray)
		{
			GprsControllerSession[] result = new GprsControllerSession[objArray.Length];
			for (int i = 0; i < objArray.Length; i++)
				result[i] = CreateGprsControllerSessionFromInteropObject(objArray[i]);
			return result;
		}
		
		/// <summary>
		/// IPAddress.Parse throws on a malformed address, so one bad session fails the whole array
		/// that contains it.
		/// </summary>
		static GprsControllerSession CreateGprsControllerSessionFromInteropObject(GprsControllerSessionObject obj)
		{
			return new GprsControllerSession(obj.Id, obj.ControllerId, obj.StartDateTime, obj.EndDateTime,
			                                 obj.ControllerClock, obj.SignalLevel, obj.HardwareVersion, obj.FirmwareVersion,
			                                 IPAddress.Parse(obj.RemoteIPAddress), obj.RemotePort, obj.Balance,
			                                 obj.BytesSent, obj.BytesReceived, obj.Iccid, obj.ActiveSim, obj.SimPinEnabled);
		}
		
		/// <summary>
		/// Возвращает сводку о контроллере.
		/// </summary>
		public override string ToString()
		{
			// The identifier form appears only for an empty serial number loaded from the server,
			// since the setter refuses blank values.
			if (this.SerialNumber.Length > 0)
				return string.Format("{0} #{1}", this.Type.Title, this.SerialNumber);
			else
				return string.Format("{0} ({1})", this.Type.Title, this.Identifier);
		}
		
		/// <summary>
		/// Set by the validating setters and cleared only by SetUnmodified. Server-driven updates
		/// such as IsOnline, Statistics and LastGprsSession do not touch it.
		/// </summary>
		internal bool IsModified { get; private set; }
		/// <summary>
		/// A null name makes the notification mean that all properties changed.
		/// </summary>
		private void SetModified() { this.SetModified(null); }
		private void SetModified(string propertyName)
		{
			this.IsModified = true;
			this.OnPropertyChanged(propertyName);
		}
		internal void SetUnmodified() { this.IsModified = false; }

		#region Internal

		/// <summary>
		/// These hooks apply server-pushed state. They raise PropertyChanged but leave IsModified
		/// unchanged.
		/// </summary>
		[Obsolete]
		public void __SetIsOnlineInternal(bool isOnline)
		{
			this.IsOnline = isOnline;
		}

		[Obsolete]
		public void __SetGprsStatisticsInternal(Rallatro.Interop.GprsControllerStatisticsObject statistics)
		{
			this.Statistics = ControllerManager.CreateGprsControllerStatisticsFromInteropObject(statistics);
		}

		[Obsolete]
		public void __SetLastGprsSessionInternal(Rallatro.Interop.GprsControllerSessionObject objSession)
		{
			this.LastGprsSession = CreateGprsControllerSessionFromInteropObject(objSession);
		}

		#endregion

		#region INotifyPropertyChanged

		public event PropertyChangedEventHandler PropertyChanged;

		void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion
	}
}
