using System;
using System.Net;

namespace Rallatro.Core
{
	/// <summary>
	/// Представляет информацию о сессии подключения коммуникационного контролелра,
	/// зафиксированной в базе данных.
	/// </summary>
	public sealed class GprsControllerSession
	{
		/// <summary>
		/// Возвращает ID сессии.
		/// </summary>
		public int Id { get; private set; }
		
		/// <summary>
		/// Used as the key when matching last sessions to controllers while a controller list is
		/// built.
		/// </summary>
		internal int ControllerId { get; private set; }
		
		/// <summary>
		/// Возвращает момент начала сессии.
		/// </summary>
		public DateTime StartDateTime { get; private set; }
		
		/// <summary>
		/// Возвращает момент окончания сессии или <see langword="null"/>, если та еще не закончилась.
		/// </summary>
		public DateTime? EndDateTime { get; private set; }
		
		/// <summary>
		/// Возвращает реальное время, определенное по часам контроллера.
		/// </summary>
		public DateTime? ControllerClock { get; private set; }
		
		/// <summary>
		/// Возвращает уровень сигнала модема. Может принимать от 0 до 31 (чем выше значение, тем лучше сигнал).
		/// </summary>
		public byte? SignalLevel { get; private set; }
		
		/// <summary>
		/// Версия аппаратной части контроллера.
		/// </summary>
		public string HardwareVersion { get; private set; }
		
		/// <summary>
		/// Версия встроенного ПО.
		/// </summary>
		public string FirmwareVersion { get; private set; }
		
		/// <summary>
		/// IP-адрес контроллера.
		/// </summary>
		public IPAddress RemoteIpAddress { get; private set; }
		
		/// <summary>
		/// Порт контроллера.
		/// </summary>
		public ushort RemotePort { get; private set; }
		
		/// <summary>
		/// Возвращает остаток на счету в рублях, определенный при последней возможности.
		/// </summary>
		public float? Balance { get; private set; }
		
		/// <summary>
		/// Возвращает количество байт, отправленных контроллером во время данной сессии
		/// (значение -1 означает, что данные не получены).
		/// </summary>
		public long BytesSent { get; private set; }
		
		/// <summary>
		/// Возвращает количество байт, полученных контроллером во время данной сессии.
		/// (значение -1 означает, что данные не получены).
		/// </summary>
		public long BytesReceived { get; private set; }
		
		/// <summary>
		/// Возвращает или устанавливает ICCID SIM-карты, с которой контроллер выходил в Интернет.
		/// </summary>
		public string Iccid { get; private set; }
		
		/// <summary>
		/// Возвращает или устанавливает номер слота SIM-карты, с которой контроллер выходил в Интернет.
		/// </summary>
		public byte? ActiveSim { get; private set; }
		
		/// <summary>
		/// Возвращает или устанавливает значение, указывающее на необходимость ввода PIN-кода
		/// SIM-карты, определенное при последней возможности.
		/// </summary>
		/// <remarks>
		/// <c>false</c> означает, что для данной SIM-карты не используется PIN-код, <c>true</c> - означает,
		/// что используется, а <c>null</c> - неизвестно.
		/// </remarks>
		public bool? SimPinEnabled { get; private set; }
		
		/// <summary>
		/// Immutable value holder with no range checks. A signal level outside 0..31 or a byte
		/// count of -1 is stored as given.
		/// </summary>
		internal GprsControllerSession(int id, int controllerId, DateTime startDateTime, DateTime? endDateTime,
		                               DateTime? controllerClock, byte? signalLevel,
		                               string hardwareVersion, string firmwareVersion,
		                               IPAddress remoteIPAddress, ushort remotePort,
		                               float? balance, long bytesSent, long bytesReceived,
		                               string iccid, byte? activeSim, bool? simPinEnabled)
		{
			this.Id = id;
			this.ControllerId = controllerId;
			this.StartDateTime = startDateTime;
			this.EndDateTime = endDateTime;
			this.ControllerClock = controllerClock;
			this.SignalLevel = signalLevel;
			this.HardwareVersion = hardwareVersion;
			this.FirmwareVersion = firmwareVersion;
			// When built through Controller, this is never null, because IPAddress.Parse either
			// returns an address or throws.
			this.RemoteIpAddress = remoteIPAddress;
			this.RemotePort = remotePort;
			this.Balance = balance;
			this.BytesSent = bytesSent;
			this.BytesReceived = bytesReceived;
			this.Iccid = iccid;
			this.ActiveSim = activeSim;
			this.SimPinEnabled = simPinEnabled;
		}
	}
}
