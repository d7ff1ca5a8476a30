/*
 * A house node that adds per-month consumption norms, a communal-poll switch and a room collection
 * to the base node. Values are read from and written to the shared model, and each setter marks
 * the node modified. SaveParamsAll copies them into the save request. RefreshAsync reloads the
 * house from the server and takes over its model and rooms. The remaining methods fetch per-room
 * consumption, a house summary and the house's communal measure points from the server, each with
 * a blocking wrapper where one exists.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Rallatro.Core;
using Rallatro.Http;
using Rallatro.Http.Api;
using Rallatro.Interop;

namespace Rallatro.Communal
{
	public sealed class House : Node
	{
		private RoomCollection rooms;

		/// <summary>
		/// Получение/установка признака необходимости опроса связанных с помещениями измерительных пунктов
		/// </summary>
		public bool IsCommunalPollEnabled
		{
			get
			{
				return this.model.IsCommunalPollEnabled;
			}
			set
			{
				this.model.IsCommunalPollEnabled = value;
				this.SetModified();
			}
		}

        /// <summary>
        /// Норматив потребления холодной воды, куб.м/месяц.
        /// </summary>
        public float NormColdWater
        {
            get
            {
                return this.model.Norms.ColdWater;
            }
            set
            {
                // Zero is accepted; a negative value throws before the model changes, so the old
                // norm stays. The other four norm setters follow the same rule.
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException(nameof(value), value, "Норматив потребления холодной воды не может быть отрицательным.");
                }
                this.model.Norms.ColdWater = value;
                this.SetModified();
            }
        }

        /// <summary>
        /// Норматив потребления горячей воды, куб.м/месяц.
        /// </summary>
        public float NormHotWater
        {
            get
            {
                return this.model.Norms.HotWater;
            }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException(nameof(value), value, "Норматив потребления горячей воды не может быть отрицательным.");
                }
                this.model.Norms.HotWater = value;
                this.SetModified();
            }
        }

        /// <summary>
        /// Норматив потребления тепла, Гкал/месяц.
        /// </summary>
        public float NormHeat
        {
            get
            {
                return this.model.Norms.Heat;
            }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException(nameof(value), value, "Норматив потребления тепла не может быть отрицательным.");
                }
                this.model.Norms.Heat = value;
                this.SetModified();
            }
        }

        /// <summary>
        /// Норматив потребления электроэнергии, кВт*ч/месяц.
        /// </summary>
        public float NormElectricity
        {
            get
            {
                return this.model.Norms.Electricity;
            }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException(nameof(value), value, "Норматив потребления электроэнергии не может быть отрицательным.");
                }
                this.model.Norms.Electricity = value;
                this.SetModified();
            }
        }

        /// <summary>
        /// Норматив потребления газа, куб.м/месяц.
        /// </summary>
        public float NormGas
        {
            get
            {
                return this.model.Norms.Gas;
            }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException(nameof(value), value, "Норматив потребления газа не может быть отрицательным.");
                }
                this.model.Norms.Gas = value;
                this.SetModified();
            }
        }

        /// <summary>
        /// Возвращает тип узла.
        /// </summary>
        public override NodeType Type => NodeType.House;

		public RoomCollection Rooms
		{
			get
			{
				return this.rooms;
			}
			internal set
			{
				// Null is rejected, and assigning a collection also records that room info is now
				// available on this node.
				this.rooms = value ?? throw new ArgumentNullException(nameof(value));

				this.AvailableInfo |= NodeInfoFlags.Rooms;
			}
		}

		internal House(string title, string address, RallatroServer server) : base(title, address, server)
		{
			// A new house starts with an empty room collection and an empty norms object, so the
			// norm getters and setters have a Norms instance to use.
			this.Rooms = new RoomCollection(this);
            this.model.Norms = new Models.HouseNorms();
		}

		/// <summary>
		/// A loaded house takes Norms from the given model as is and does not create a room
		/// collection here.
		/// </summary>
		internal House(Models.Node model, RallatroServer server) : base(model, server)
		{
		}

		public override async Task RefreshAsync(NodeInfoFlags flags)
		{
			// Refresh needs a live node that already exists on the server, since it reloads by Id.
			this.EnsureNotDeleted();
			this.EnsureCreated();

			// The explicit cast throws InvalidCastException if the node returned for this id is
			// not a House.
			var node = (House)await this.Server.Nodes.GetByIdAsync(this.Id, flags).ConfigureAwait(false);
			this.SetNodeProperties(flags, node);
			// Base properties are copied first, then the fetched model replaces this one, and then
			// the house-specific parts are taken over.
			this.model = node.model;
			this.SetHouseProperties(node);
		}

		private void SetHouseProperties(House node)
		{
			this.model.Norms = node.model.Norms;
			// Assigns the field directly, bypassing the Rooms setter's null check and flag update.
			this.rooms = node.rooms;
		}

		protected internal override EditNodeRequestParameters SaveParamsAll(SaveNodeOptions options)
		{
			var par = base.SaveParamsAll(options);

			// A new norms object is built from the current property values, so the request does
			// not share the model's Norms instance.
			par.Node.Norms = new Models.HouseNorms
			{
				ColdWater = this.NormColdWater,
				HotWater = this.NormHotWater,
				Heat = this.NormHeat,
				Electricity = this.NormElectricity,
				Gas = this.NormGas
			};

			par.Node.IsCommunalPollEnabled = this.IsCommunalPollEnabled;

			return par;
		}

		/// <summary>
		/// Создает новый объект "Помещения".
		/// </summary>
		public Room NewRoom(string title)
		{
			return new Room(title, this, this.Server);
		}

		/// <summary>
		/// Возвращает потребление воды и тепла для всех помещений дома за указанный период
		/// </summary>
		public RoomConsumption[] GetRoomsConsumption(DateTime startDate, DateTime endDate)
		{
			// Blocks the calling thread until the async call finishes; exceptions surface without
			// an AggregateException wrapper.
			return this.GetRoomsConsumptionAsync(startDate, endDate).GetAwaiter().GetResult();
		}

		/// <summary>
		/// Возвращает потребление воды и тепла для всех помещений дома за указанный период
		/// </summary>
		public async Task<RoomConsumption[]> GetRoomsConsumptionAsync(DateTime startDate, DateTime endDate)
		{
			// Equal start and end dates are allowed; only a start after the end throws.
			if (startDate > endDate)
			{
				throw new ArgumentException("Период задан неверно.", nameof(startDate));
			}

			// The route contains the house id, and the builder appends the date interval to it.
			var url = ApiRouteBuilder.CreateDefault($"Data/RoomConsumption/{this.Id}")
				.AddDateInterval(startDate, endDate);

			var result = await this.Client.GetAsync<RoomConsumptionObject[]>(url.ToString()).ConfigureAwait(false);

			// The output keeps the length and order of the server response, one RoomConsumption
			// per entry, so an empty response gives an empty array.
			var roomConsumption = new RoomConsumption[result.Length];

			for (int k = 0; k < result.Length; k++)
			{
				var c = result[k];
				roomConsumption[k] = new RoomConsumption(
					c.RoomId,
					c.V_heat,
					c.M_heat,
					c.Q_heat,
					c.V_hotwater,
					c.M_hotwater,
					c.Q_hotwater,
					c.V_coldwater,
					c.M_coldwater,
					c.V_sewage,
					c.M_sewage,
					c.V_gas,
					c.V_std,
					c.Ap,
					c.Ap1,
					c.Ap2,
					c.Ap3,
					c.Ap4
				);
			}

			return roomConsumption;
		}

		public HouseSummaryData GetSummaryData()
		{
			return this.GetSummaryDataAsync().GetAwaiter().GetResult();
		}

		public async Task<HouseSummaryData> GetSummaryDataAsync()
		{
			// Each summary list from the response is copied into this library's own record types.
			var result = await new HousesClient(this.Client).GetHouseSummaryAsync(this.Id).ConfigureAwait(false);

			var incidents = new System.Collections.Generic.List<IncidentTypeSummaryRecord>(result.IncidentTypeSummary.Length);

			foreach (var i in result.IncidentTypeSummary)
			{
				incidents.Add(new IncidentTypeSummaryRecord(i.Type, i.Count));
			}

			var mps = new System.Collections.Generic.List<MeasurePointStateSummaryRecord>(result.MeasurePointStateSummary.Length);

			foreach (var i in result.MeasurePointStateSummary)
			{
				mps.Add(new MeasurePointStateSummaryRecord(i.State, i.Count));
			}

			var pss = new System.Collections.Generic.List<MeasurePointPollStateSummaryRecord>(result.MeasurePointPollStateSummary.Length);

			foreach (var i in result.MeasurePointPollStateSummary)
			{
				pss.Add(new MeasurePointPollStateSummaryRecord(i.State, i.Count));
			}

			var consumpCompare = new ConsumptionCompareSummary
			{
				HeatContractConsumption = result.ConsumptionCompareSummary.HeatContractConsumption
			};

			var heatConsumption = new System.Collections.Generic.List<DataParamRecord>(result.ConsumptionCompareSummary.HeatConsumption.Length);

			foreach (var i in result.ConsumptionCompareSummary.HeatConsumption)
			{
				heatConsumption.Add(new DataParamRecord { Date = i.Date, Value = i.Value });
			}

			// Heat values are exposed read-only; only HeatContractConsumption is copied directly.
			consumpCompare.HeatConsumption = new System.Collections.ObjectModel.ReadOnlyCollection<DataParamRecord>(heatConsumption);

			// The argument order must match the HouseSummaryData constructor: states, then
			// incidents, then poll states.
			return new HouseSummaryData(mps.ToArray(), incidents.ToArray(), pss.ToArray(), consumpCompare);
		}

		public async Task<CommunalMeasurePoint[]> GetCommunalMeasurePointsAsync(MeasurePointInfoFlags flags = MeasurePointInfoFlags.None)
		{
			// The server list is requested for communal points only; Cast throws
			// InvalidCastException if any element is not a CommunalMeasurePoint.
			return (await this.Server.MeasurePoints.GetListByNodeAsync(this.Id, MeasurePointType.Communal, flags).ConfigureAwait(false)).Cast<CommunalMeasurePoint>().ToArray();
		}
	}
}
