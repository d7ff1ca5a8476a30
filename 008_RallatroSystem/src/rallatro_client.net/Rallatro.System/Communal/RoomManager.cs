/*
 * Loads rooms from the server and turns the server models into Room objects, using RoomsClient for
 * requests and the server's permission checks for edit and delete rights. GetByIdAsync asks for
 * measure points and contract consumption only when the flags request them. CreateRoomFromResponse
 * then fills those parts and the diagnostic parameters while the room is in initialization mode.
 * Room change notifications arrive through an entity handler whose callback turns each one into
 * RoomChangedEventArgs. Conversion helpers map contract consumption between the twelve-month
 * record collection and arrays of server objects.
 */
using System;
using System.Threading.Tasks;
using System.Linq;
using System.Collections.Generic;

using Rallatro.Data;
using Rallatro.Administration;
using Rallatro.Http.Api;
using Rallatro.Interop;
using Rallatro.Common;
using Rallatro.Models;
using Rallatro.Serialization.Extensions;

namespace Rallatro.Communal
{
	/// <summary>
	/// Предоставляет функциональность по работе с объектами "Помещение".
	/// </summary>
	public sealed class RoomManager : ServerObject, IRoomManager
	{
		#region Server change events

		/// <summary>
		/// Holds the subscribers for room change notifications; the RoomChanged event only forwards
		/// add and remove calls to it.
		/// </summary>
		private EntityChangedEventHandler<RoomChangedEventArgs> roomChanged;

		/// <summary>
		/// Событие изменения данных о помещении.
		/// </summary>
		public event EventHandler<RoomChangedEventArgs> RoomChanged
		{
			add { roomChanged.AddEventHandler(value); }
			remove { roomChanged.RemoveEventHandler(value); }
		}

		private RoomChangedEventArgs RoomChangedCallback(EntityChangedNotifyParameters notifyData)
		{
			Room room = null;

			// A deleted room has no entity to read, so the event carries only its id and a null
			// Room.
			if (notifyData.Operation != EntityOperationType.Deleted)
			{
				var r = notifyData.Entity.Deserialize<Models.Room>();
				room = CreateRoomFromInteropObject(r);
			}

			return new RoomChangedEventArgs(notifyData.Operation, notifyData.EntityId, room);
		}

		#endregion

		public bool IsEditAllowed
		{
			get { return Server.IsPermissionGranted(AccessRight.EditRoom); }
		}

		public bool IsDeleteAllowed
		{
			get { return Server.IsPermissionGranted(AccessRight.DeleteRoom); }
		}

		internal RoomManager(RallatroServer server) : base(server)
		{
			roomChanged = new EntityChangedEventHandler<RoomChangedEventArgs>(
				server,
				EntityType.Room,
				RoomChangedCallback,
				this);
		}

		/// <summary>
		/// Получить экземпляр помещения по его идентификатору.
		/// </summary>
		/// <param name="id">Идентификатор помещения.</param>
		/// <returns>Экземпляр помещения.</returns>
		public Task<Room> GetByIdAsync(int id)
		{
			return GetByIdAsync(id, RoomInfoFlags.None);
		}

		/// <summary>
		/// Получить экземпляр помещения по его идентификатору.
		/// </summary>
		/// <param name="id">Идентификатор помещения.</param>
		/// <param name="flags">Флаги получения дополнительной информации.</param>
		/// <returns>Экземпляр помещения.</returns>
		public Room GetById(int id, RoomInfoFlags flags)
		{
			// Blocks the caller until the async load finishes.
			return GetByIdAsync(id, flags).GetAwaiter().GetResult();
		}

		/// <summary>
		/// Получить экземпляр помещения по его идентификатору.
		/// </summary>
		/// <param name="id">Идентификатор помещения.</param>
		/// <param name="flags">Флаги получения дополнительной информации.</param>
		/// <returns>Экземпляр помещения.</returns>
		public async Task<Room> GetByIdAsync(int id, RoomInfoFlags flags)
		{
			// Zero and negative ids throw before any request is sent.
			if (id <= 0) ThrowHelper.ThrowInvalidIdentifierException(nameof(id));

			// Each flag becomes a separate boolean in the request, so parts that were not
			// requested are not loaded.
			var resp = await new RoomsClient(Client).GetRoomAsync(id, flags.HasFlag(RoomInfoFlags.MeasurePoints), flags.HasFlag(RoomInfoFlags.ContractConsumption)).ConfigureAwait(false);
			return await CreateRoomFromResponse(resp, flags);
		}

		/// <summary>
		/// Получает массив всех помещений в базе данных.
		/// </summary>
		/// <returns>Массив помещений.</returns>
		public async Task<Room[]> GetListAsync()
		{
			var resp = await new RoomsClient(Client).GetRoomsAsync().ConfigureAwait(false);
			return RoomObjectArrayToRoomArray(resp);
		}

		async Task<IRoom> IRoomManager.GetByIdAsync(int id)
		{
			// The interface versions await the concrete methods and return the same Room typed as
			// IRoom.
			return await GetByIdAsync(id);
		}

		async Task<IRoom> IRoomManager.GetByIdAsync(int id, RoomInfoFlags flags)
		{
			return await GetByIdAsync(id, flags);
		}

		private async Task<Room> CreateRoomFromResponse(GetRoomResponseParameters response, RoomInfoFlags flags)
		{
			var room = CreateRoomFromInteropObject(response.Room);
			// Initialization mode keeps the added diagnostic parameters from marking the new room
			// modified.
			room.BeginInit();

			if (flags.HasFlag(RoomInfoFlags.MeasurePoints))
			{
				var mps = await Server.MeasurePoints.MeasurePointObjectArrayToMeasurePointArray(response.MeasurePoints);
				// Every loaded point must be a CommunalMeasurePoint, or Cast throws
				// InvalidCastException.
				room.MeasurePoints = new System.Collections.ObjectModel.ReadOnlyCollection<CommunalMeasurePoint>(mps.Cast<CommunalMeasurePoint>().ToArray());
			}

			if (flags.HasFlag(RoomInfoFlags.ContractConsumption))
			{
				SetContractConsumptionRoom(room, response.Room, response.ContractConsumption);
			}

			// A null list leaves DiagParams empty.
			if (response.DiagParams != null)
			{
				foreach (var diagParam in response.DiagParams)
				{
					room.DiagParams.Add(diagParam);
				}
			}

			room.EndInit();

			return room;
		}

		private void SetContractConsumptionRoom(Room room, Models.Room roomObject, Models.RoomContractConsumption[] contractConsumption)
		{
			// The type is copied first and chooses the source: the room model's four fields for
			// Day, or the monthly array otherwise.
			room.ContractConsumption.Type = roomObject.ContractConsumptionType;
			if (roomObject.ContractConsumptionType == RoomContractConsumptionType.Day)
			{
				room.ContractConsumption.Day.HotWater = roomObject.ContractHotWater;
				room.ContractConsumption.Day.ColdWater = roomObject.ContractColdWater;
				room.ContractConsumption.Day.Electricity = roomObject.ContractElectricity;
				room.ContractConsumption.Day.Heat = roomObject.ContractHeat;
			}
			else
			{
				SetRoomMonthContractConsumption(room, contractConsumption);
			}
		}

		#region Converters

		#region Consumption

		internal void SetRoomMonthContractConsumption(Room room, Models.RoomContractConsumption[] contractConsumption)
		{
			// Each server record is written into the slot for its own month number, so months
			// absent from the array keep their values, and a number outside 1 to 12 throws.
			foreach (Models.RoomContractConsumption rec in contractConsumption)
			{
				room.ContractConsumption.Month[rec.MonthNumber].Heat = rec.HeatValue;
				room.ContractConsumption.Month[rec.MonthNumber].HotWater = rec.HotWaterValue;
				room.ContractConsumption.Month[rec.MonthNumber].ColdWater = rec.ColdWaterValue;
				room.ContractConsumption.Month[rec.MonthNumber].Electricity = rec.ElectricityValue;
			}
		}

		internal Models.RoomContractConsumption RoomContractConsumptionRecordToRoomContractConsumptionObject(RoomContractConsumptionRecord record)
		{
			return new Models.RoomContractConsumption
			{
				MonthNumber = record.MonthNumber,
				HeatValue = record.Heat,
				HotWaterValue = record.HotWater,
				ColdWaterValue = record.ColdWater,
				ElectricityValue = record.Electricity
			};
		}

		internal Models.RoomContractConsumption[] RoomContractConsumptionToRoomContractConsumptionObjectArray(RoomContractConsumption contractConsumption)
		{
			// Month i goes to slot i - 1, so month 1 lands at index 0 and month 12 at index 11;
			// the result always has twelve entries.
			var array = new Models.RoomContractConsumption[12];
			for (int i = 1; i <= 12; i++)
			{
				array[i - 1] = RoomContractConsumptionRecordToRoomContractConsumptionObject(contractConsumption.Month[i]);
			}
			return array;
		}

		#endregion

		internal Room CreateRoomFromInteropObject(Models.Room roomObject)
		{
			// Each call builds a new Room around the given model; no cached instance is reused.
			return new Room(roomObject, Server);
		}

		internal Room[] RoomObjectArrayToRoomArray(ICollection<Models.Room> rooms)
		{
			// A null list throws, while an empty one gives an empty array.
			if (rooms == null) throw new ArgumentNullException("Room");

			var list = new List<Room>(rooms.Count);

			foreach (Models.Room room in rooms)
			{
				list.Add(CreateRoomFromInteropObject(room));
			}

			return list.ToArray();
		}

		#endregion
	}
}
