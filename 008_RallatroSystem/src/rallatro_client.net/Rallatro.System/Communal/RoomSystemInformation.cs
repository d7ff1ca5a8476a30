/*
 * Exposes which utility systems a room has, reading each flag from the room model on every access.
 */
using Rallatro.Models;

namespace Rallatro.Communal
{
	public sealed class RoomSystemInformation
	{
		/// <summary>
		/// Not replaced after construction, so the flags follow this model object only.
		/// </summary>
		private readonly Models.Room model;

		public bool HasHeatSystem => model.HasHeatSystem;
		public bool HasHotWaterSystem => model.HasHotWaterSystem;
		public bool HasColdWaterSystem => model.HasColdWaterSystem;
		public bool HasGasSystem => model.HasGasSystem;
		public bool HasElectricitySystem => model.HasElectricitySystem;
		public bool HasSteamSystem => model.HasSteamSystem;
		public bool HasSewageSystem => model.HasSewageSystem;

		internal RoomSystemInformation(Models.Room room)
		{
			model = room;
		}
	}
}
