/*
 * Internal description of a modem type: model, title, link type, data transfer delay, port
 * settings, voice support, maximum command length, shield code and its list of modem commands;
 * ToString returns the title.
 */
using System;
using Rallatro.Serialization;
using Rallatro.Poll;

namespace Rallatro.Interop
{
	[RallatroSerializable]
	internal class ModemTypeObject
	{
		public ModemModel Model { get; set; }

		public String Title { get; set; }

		public CommunicationLink CommLinkType { get; set; }

		public Int32 DataTransferDelay { get; set; }

		public String PortSettings { get; set; }

		public Boolean IsVoiceSupported { get; set; }

		public Byte MaxCommandLen { get; set; }

		public Char ShieldCode { get; set; }

		public ModemCommandType[] CommandList { get; set; }

		public override string ToString()
		{
			return Title;
		}
	}
}
