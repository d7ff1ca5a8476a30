/*
 * Wraps a room model for editing on the client. Each public setter checks that the room is not
 * deleted, validates the value where needed, writes it into the held Models.Room and marks that
 * property modified. Contract consumption and system information are built over the same model
 * object. SaveCore packs the model, the contract consumption and the diagnostic parameters into
 * one request, then creates or updates the room through RoomsClient. Refresh and RefreshAsync
 * reload the model from the server by id.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Linq;
using Rallatro.Http.Api;
using Rallatro.Interop;
using Rallatro.Common;
using Rallatro.Models;

namespace Rallatro.Communal
{
	/// <summary>
	/// Представляет помещение.
	/// </summary>
	public sealed class Room : EditableRecord, IRoom
	{
		/// <summary>
		/// Backing data for most properties; Systems and ContractConsumption are constructed over
		/// the model held here at that time.
		/// </summary>
		private Models.Room _model;
		private RoomContractConsumption _contractConsumption;
		private System.Collections.Generic.IReadOnlyCollection<CommunalMeasurePoint> _measurePoints;
		private RoomSystemInformation _systems;

		public int HouseId { get { return _model.HouseId; } }

		public string HouseTitle { get { return _model.HouseTitle; } }

		public const int MaxPersonalAccountNumberLength = 50;

		public string PersonalAccountNumber
		{
			get { return _model.PersonalAccountNumber; }
			set
			{
				EnsureNotDeleted();
				if (value == null) throw new ArgumentNullException(nameof(value));
				// A null value throws, but an empty number passes, unlike Title; 50 characters is
				// the longest accepted.
				if (value.Length > MaxPersonalAccountNumberLength) throw new ArgumentException("Длина номера лицевого счета не может превышать " + MaxPersonalAccountNumberLength + " символов.", nameof(value));

				_model.PersonalAccountNumber = value;
				SetModified(nameof(PersonalAccountNumber));
			}
		}

		public const int MaxTitleLength = 50;

		public string Title
		{
			get { return _model.Title; }
			set
			{
				EnsureNotDeleted();
				if (value == null) throw new ArgumentNullException(nameof(value));
				// Title must be 1 to 50 characters long, so a 51-character name throws
				// ArgumentException.
				if (value.Length == 0) ThrowHelper.ThrowEmptyValueException(nameof(value));
				if (value.Length > MaxTitleLength) throw new ArgumentException("Длина наименования помещения не может превышать " + MaxTitleLength + " символов.", nameof(value));

				_model.Title = value;
				SetModified(nameof(Title));
			}
		}

		public Core.NodeState State { get { return _model.State; } }

		public byte ResidentCount
		{
			get { return _model.ResidentCount; }
			set
			{
				EnsureNotDeleted();
				_model.ResidentCount = value;
				SetModified(nameof(ResidentCount));
			}
		}

		public float Area
		{
			get { return _model.Area; }
			set
			{
				EnsureNotDeleted();
				// Zero is accepted; only negative areas throw.
				if (value < 0f)
					throw new ArgumentException("Площадь помещения не может быть отрицательной.", nameof(value));

				_model.Area = value;
				SetModified(nameof(Area));
			}
		}

		public RoomType Type
		{
			get { return _model.Type; }
			set
			{
				EnsureNotDeleted();
				_model.Type = value;
				SetModified(nameof(Type));
			}
		}

		public bool IsNormsUsed
		{
			get { return _model.IsNormsUsed; }
			set
			{
				EnsureNotDeleted();
				_model.IsNormsUsed = value;
				SetModified(nameof(IsNormsUsed));
			}
		}

		public RoomContractConsumption ContractConsumption
		{
			get { return _contractConsumption; }
			internal set
			{
				// Setting this also adds ContractConsumption to AvailableInfo, so both
				// constructors leave that flag set.
				_contractConsumption = value ?? throw new ArgumentNullException(nameof(value));
				AvailableInfo |= RoomInfoFlags.ContractConsumption;
			}
		}

		public System.Collections.Generic.IReadOnlyCollection<CommunalMeasurePoint> MeasurePoints
		{
			get { return _measurePoints; }
			internal set
			{
				// Null is rejected; a successful set adds the MeasurePoints flag to AvailableInfo.
				_measurePoints = value ?? throw new ArgumentNullException(nameof(value));
				AvailableInfo |= RoomInfoFlags.MeasurePoints;
			}
		}

		public RoomSystemInformation Systems
		{
			get { return _systems; }
			private set { _systems = value ?? throw new ArgumentNullException(nameof(value)); }
		}

		/// <summary>
		/// Set by BeginInit and cleared by EndInit; the room manager uses this pair while loading a
		/// room.
		/// </summary>
		private bool _isInitializing;

		public BindingList<DiagParam> DiagParams { get; } = new BindingList<DiagParam>();

		public short FloorNumber
		{
			get => _model.FloorNumber;
			set
			{
				EnsureNotDeleted();
				_model.FloorNumber = value;
				SetModified(nameof(FloorNumber));
			}
		}

		public byte EntranceNumber
		{
			get => _model.EntranceNumber;
			set
			{
				EnsureNotDeleted();
				_model.EntranceNumber = value;
				SetModified(nameof(EntranceNumber));
			}
		}

		public byte RoomCount
		{
			get => _model.RoomCount;
			set
			{
				EnsureNotDeleted();
				_model.RoomCount = value;
				SetModified(nameof(RoomCount));
			}
		}

		/// <summary>
		/// Tracks which optional parts have been loaded; the setters shown here only add flags and
		/// never clear them.
		/// </summary>
		public RoomInfoFlags AvailableInfo { get; private set; } = RoomInfoFlags.None;

		public int? SectionId => _model.SectionId;

		/// <summary>
		/// Wraps a room read from the server and passes its id to the base constructor.
		/// </summary>
		internal Room(Models.Room room, RallatroServer server)
			: base(room.Id, server)
		{
			_model = room;

			Systems = new RoomSystemInformation(room);
			ContractConsumption = new RoomContractConsumption(room);

			DiagParams.ListChanged += DiagParams_ListChanged;

			_client = new RoomsClient(server.RestClient);
		}

		/// <summary>
		/// Builds an unsaved room for the given house with only HouseId and Title set, and marks it
		/// modified.
		/// </summary>
		internal Room(string title, House house, RallatroServer server)
			: base(server)
		{
			_model = new Models.Room { HouseId = house.Id, Title = title };
			ContractConsumption = new RoomContractConsumption(_model);

			DiagParams.ListChanged += DiagParams_ListChanged;

			SetModified();

			_client = new RoomsClient(server.RestClient);
		}

		/// <summary>
		/// Marks DiagParams modified on any list change, except while the list is being filled
		/// between BeginInit and EndInit.
		/// </summary>
		void DiagParams_ListChanged(object sender, ListChangedEventArgs e)
		{
			if (!_isInitializing)
			{
				SetModified(nameof(DiagParams));
			}
		}
#pragma warning disable SA1202 // Elements must be ordered by access
		private readonly RoomsClient _client;
#pragma warning restore SA1202 // Elements must be ordered by access

		protected override Task<BaseSaveResponseParameters> SaveCore(SaveOptions options)
		{
			EnsureNotDeleted();
			if (!Server.Rooms.IsEditAllowed)
				throw new PermissionDeniedException("Редактирование помещений запрещено для текущего пользователя.");

			// Copies the record id into the model so the request carries it.
			_model.Id = Id;

			// Stays null when the Day type is used or no month record changed, and the request
			// then carries no monthly array.
			Models.RoomContractConsumption[] roomContractConsumption = null;
			if (ContractConsumption.Type == RoomContractConsumptionType.Day)
			{
				if (_contractConsumption.Day.IsModified)
				{
					// Each Day value is read through Value, so all four must be non-null here or
					// InvalidOperationException is thrown.
					_model.ContractHotWater = ContractConsumption.Day.HotWater.Value;
					_model.ContractColdWater = ContractConsumption.Day.ColdWater.Value;
					_model.ContractElectricity = ContractConsumption.Day.Electricity.Value;
					_model.ContractHeat = ContractConsumption.Day.Heat.Value;
				}
			}
			else
			{
				if (_contractConsumption.Month.IsModified)
				{
					// Month mode sends all twelve records, converted by the room manager, whenever
					// any one of them has changed.
					roomContractConsumption = Server.Rooms.RoomContractConsumptionToRoomContractConsumptionObjectArray(ContractConsumption);
				}
			}

			var request = new Interop.Communal.SaveRoomRequestParameters
			{
				Room = _model,
				ContractConsumption = roomContractConsumption,
				DiagParams = DiagParams.ToArray()
			};

			// A record not yet created on the server is posted as new; otherwise it is updated by
			// its id.
			if (IsNewRecord)
				return _client.CreateRoomAsync(request);

			return _client.UpdateRoomAsync(Id, request);
		}

		protected override Task DeleteCore(bool force)
		{
			// The delete permission is checked before any request is made; force is passed to the
			// server unchanged.
			if (!Server.Rooms.IsDeleteAllowed)
				throw new PermissionDeniedException("Удаление помещений запрещено для текущего пользователя.");

			return _client.DeleteRoomAsync(Id, force);
		}

		public CommunalMeasurePoint NewMeasurePoint(string title, Core.SystemType systemType)
		{
			return new CommunalMeasurePoint(title, systemType, this, Server);
		}

		public void Refresh(RoomInfoFlags flags = RoomInfoFlags.None)
		{
			// Refresh needs a room that exists on the server and is not deleted.
			Ensure();
			var room = Server.Rooms.GetById(Id, flags);
			// Takes the fetched model, then copies measure points and contract consumption only
			// for the flags requested; other parts keep their old objects.
			_model = room._model;
			RefreshInfoFlag(flags, room);
		}

		private void RefreshInfoFlag(RoomInfoFlags flags, Room room)
		{
			if (flags.HasFlag(RoomInfoFlags.MeasurePoints))
			{
				MeasurePoints = room.MeasurePoints;
			}
			if (flags.HasFlag(RoomInfoFlags.ContractConsumption))
			{
				ContractConsumption = room.ContractConsumption;
			}
		}

		private void Ensure()
		{
			EnsureNotDeleted();
			EnsureCreated();
		}

		/// <summary>
		/// Follows the same steps as Refresh but awaits the server instead of blocking.
		/// </summary>
		public async Task RefreshAsync(RoomInfoFlags flags = RoomInfoFlags.None)
		{
			Ensure();
			var room = await Server.Rooms.GetByIdAsync(Id, flags);
			_model = room._model;
			RefreshInfoFlag(flags, room);
		}

		public override string ToString()
		{
			return Title;
		}

		public Task<House> GetHouseAsync()
		{
			return Server.Communal.GetHouseByIdAsync(HouseId);
		}

		public Task<House> GetHouseAsync(Core.NodeInfoFlags flags)
		{
			return Server.Communal.GetHouseByIdAsync(HouseId, flags);
		}

		internal void BeginInit()
		{
			_isInitializing = true;
		}

		internal void EndInit()
		{
			_isInitializing = false;
		}

		internal Models.Room GetModel()
		{
			return _model;
		}
	}
}
