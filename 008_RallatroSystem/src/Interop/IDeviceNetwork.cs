/*
 * Shapes for a device network: its id and title, a get request that can also ask for poll
 * connections, and an edit request that carries an action.
 */
using System;

namespace Rallatro.Interop
{
	[Rallatro.Serialization.RallatroSerializable]
	public class DeviceNetworkObject
	{
		public int Id { get; set; }
		public string Title { get; set; }

		/// <summary>
		/// Returns Title for text display.
		/// </summary>
		public override string ToString()
		{
			return Title;
		}
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class GetDeviceNetworkRequestParameters
	{
		public int Id;
		/// <summary>
		/// Defaults to false, so connections are off unless the caller sets this.
		/// </summary>
		public bool GetConnections;
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class GetDeviceNetworkResponseParameters
	{
		public DeviceNetworkObject DeviceNetwork;
		public PollConnectionParameters[] Connections;
	}

	[Rallatro.Serialization.RallatroSerializable]
	public class EditDeviceNetworkRequestParameters
	{
		public EditAction Action;
		public int Id;
		public string Title;
	}
}
