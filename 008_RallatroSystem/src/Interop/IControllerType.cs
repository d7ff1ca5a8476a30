/*
 * Describes controller types, their ports and each port's selectable settings as a three-level
 * tree. ControllerTypeObject holds a Ports array, each ControllerPortObject holds a Settings
 * array, and every level's ToString returns its Title. None of the three classes has an access
 * modifier, so they are internal and visible only inside their own assembly.
 */
using Rallatro.Core;
using Rallatro.Poll;

namespace Rallatro.Interop
{
	[Rallatro.Serialization.RallatroSerializable]
	class ControllerTypeObject
	{
		public ControllerModel Model { get; set; }
		public string Title { get; set; }
		public string DefaultPassword { get; set; }
		public CommunicationLink CommLinkMask { get; set; }
		public string SerialNumberFormat { get; set; }
		/// <summary>
		/// Unlike the type's own public setters, the port and settings classes use private setters,
		/// so outside code fills those levels only through their constructors.
		/// </summary>
		public ControllerPortObject[] Ports { get; set; }
		public byte DryContactCount { get; set; }
		public ControllerFeatures Features { get; set; }
		public GsmCallType SupportedCallTypes { get; set; }

		public override string ToString()
		{
			return Title;
		}
	}

	[Rallatro.Serialization.RallatroSerializable]
	class ControllerPortObject
	{
		public int Id { get; private set; }
		public string Title { get; private set; }
		public ControllerPortSettingsObject[] Settings { get; private set; }

		public ControllerPortObject()
		{
		}

		/// <summary>
		/// This is the only public way to set Id, Title and Settings. The settings array is stored
		/// as given, not copied.
		/// </summary>
		public ControllerPortObject(int id, string title, ControllerPortSettingsObject[] settings)
		{
			Id = id;
			Title = title;
			Settings = settings;
		}

		public override string ToString()
		{
			return Title;
		}
	}

	[Rallatro.Serialization.RallatroSerializable]
	class ControllerPortSettingsObject
	{
		public int Id { get; private set; }
		public string Title { get; private set; }

		public ControllerPortSettingsObject()
		{
		}

		public ControllerPortSettingsObject(int id, string title)
		{
			Id = id;
			Title = title;
		}

		public override string ToString()
		{
			return Title;
		}
	}
}
