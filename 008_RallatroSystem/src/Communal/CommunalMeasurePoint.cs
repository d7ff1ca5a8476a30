/*
 * A communal measure point that belongs to a room. The Room property keeps the room object and the
 * model's room id in step and marks the point modified. The room also supplies the point's full
 * title, and its id is added to the save request for a record not yet created. The title-based
 * constructor requires a room and takes the node id from that room's house. The model-based
 * constructors can attach a room or leave it unset.
 */
using System;
using Rallatro.Core;
using Rallatro.Interop;

namespace Rallatro.Communal
{
	public sealed class CommunalMeasurePoint : MeasurePoint
	{
		private Room room;

		/// <summary>
		/// Возвращает идентификатор помещения.
		/// </summary>
		/// <exception cref="InvalidOperationException">Свойство <see cref="Room"/> не задано.</exception>
		public int RoomId
		{
			get
			{
				// Reads the id from the model rather than the room field, so it also works for
				// points loaded without a Room object; a null model id throws.
				return this.Model.RoomId ?? throw new InvalidOperationException("Получить идентификатор помещения можно только если оно задано.");
			}
		}

		/// <summary>
		/// Возвращает или задает полное местоположение контрольно-измерительного пункта.
		/// У помещения {Building - Entrance#Level - Room}
		/// </summary>
		public Room Room
		{
			get
			{
				return this.room;
			}
			internal set
			{
				// The model id is written before the field; assigning null clears the model id as
				// well.
				this.Model.RoomId = value?.Id;
				this.room = value;
				this.SetModified(nameof(this.Room));
			}
		}

		public override MeasurePointType Type => MeasurePointType.Communal;

		public override string FullTitle
		{
			get
			{
				if (this.Room != null)
				{
					// Example: room "Apt 5" and title "Cold" give "Apt 5 - Cold".
					return $"{this.Room.Title} - {this.Title}";
				}

				return base.FullTitle;
			}
		}

		internal CommunalMeasurePoint(
			string title,
			SystemType systemType,
			Room room,
			RallatroServer server) : base(title, systemType, server)
		{
			this.Room = room ?? throw new ArgumentNullException(nameof(room));
			// The point is attached to the node of the room's house, not to the room itself.
			this.NodeId = room.HouseId;
		}

		internal CommunalMeasurePoint(Models.MeasurePoint model, Room room, Core.ServicingStatus.ServicingStatus servicingStatus, RallatroServer server) : this(model, servicingStatus, server)
		{
			this.Room = room ?? throw new ArgumentNullException(nameof(room));
		}

		internal CommunalMeasurePoint(Models.MeasurePoint model, Core.ServicingStatus.ServicingStatus servicingStatus, RallatroServer server) : base(model, servicingStatus, server)
		{
		}

		protected override EditMeasurePointRequestParameters CreateSaveParams(EditMeasurePointRequestParameters external)
		{
			var par = base.CreateSaveParams(external);

			if (this.IsNewRecord)
			{
				// Only a record not yet created gets the room id here, and this needs Room to be
				// set.
				par.MeasurePoint.RoomId = this.Room.Id;
			}

			return par;
		}
	}
}
