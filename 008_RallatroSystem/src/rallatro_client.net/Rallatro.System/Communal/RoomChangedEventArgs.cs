using System;
using Rallatro.Common;

namespace Rallatro.Communal
{
	/// <summary>
	/// Аргументы события <see cref="RoomManager.RoomChanged"/> изменения помещения на сервере.
	/// </summary>
	public class RoomChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Тип операции над помещением.
		/// </summary>
		public EntityOperationType Operation { get; private set; }

		/// <summary>
		/// Идентификатор помещения.
		/// </summary>
		public int RoomId { get; private set; }

		/// <summary>
		/// Помещения (в случае удаления равно <see langword="null"/>).
		/// </summary>
		public Room Room { get; private set; }

		/// <summary>
		/// Room is null for deletions, but RoomId is always set, so the deleted room can still be
		/// identified.
		/// </summary>
		internal RoomChangedEventArgs(EntityOperationType operation, int roomId, Room room)
		{
			Operation = operation;
			Room = room;
			RoomId = roomId;
		}
	}
}
