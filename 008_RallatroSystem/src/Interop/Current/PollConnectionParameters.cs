/*
 * Serializable description of a poll connection. It holds the link type, serial and modem
 * settings, voice detection, GPRS and internet settings, and optional controller, voice message,
 * port and port group ids. Title builds a readable label from these fields, and ToString returns
 * that label.
 */
using System;
using Rallatro.Serialization;
using Rallatro.Core;
using Rallatro.Utils;
using Rallatro.Poll;

namespace Rallatro.Interop
{
    /// <summary>
    /// Represents the parameters of poll connection.
    /// </summary>
    [RallatroSerializable]
    public class PollConnectionParameters
    {
        public int Id;
        public int DeviceId;
        public CommunicationLink CommLinkType;
        public Int16 ConnectionTimeout;
        public bool ImitateModem;
        public int PortSpeed;
        public FlowControl FlowControl;
        public byte Protocol;
        public bool DetectVoice;
        public byte DetectVoiceAttempts;
        public String DialNumber = "";
        public float VoiceTune;
        public GsmCallType GprsCallType;
        public bool GprsAutoDisconnect;
        public int? VoiceMessageId = null;
        public int? ControllerPortId = null;
        public int? ControllerPortSettingsId = null;
        public string PollPortGroupTitle;
        public bool IsNetwork;
        public ControllerObject Controller;
        public ushort InternetPort;
        public int? PollPortId = null;
        public int? PollPortGroupId = null;
        public String InternetHost = "";

        public override string ToString()
        {
            return Title;
        }

        /// <summary>
        /// Gets description of poll connection.
        /// </summary>
        public string Title
        {
            get
            {
                // Starts the label with the description that EnumUtils gives for the link type
                // value.
                string title = EnumUtils.GetDescription(CommLinkType);

                if (CommLinkType == CommunicationLink.Gsm ||
                    CommLinkType == CommunicationLink.Dialup)
                {
                    title += ", " + DialNumber;
                }
                else if (CommLinkType == CommunicationLink.Ip)
                {
                    title += String.Format(", {0}:{1}", InternetHost, InternetPort);
                }

                // When a group title is present, it is appended in parentheses after the address
                // part.
                if (PollPortGroupTitle != null)
                {
                    title += String.Format(" ({0})", PollPortGroupTitle);
                }

                // Network connections get a fixed Russian suffix that marks the connection as
                // serving a device network.
                if (IsNetwork)
                {
                    title += " (для сети устр-в)";
                }

                return title;
            }
        }
    }
}
