/*
 * Serializable request to add, update or delete a poll port, as chosen by the edit action. It
 * carries the address, link and modem settings, the GPRS listener, connection limits, group and
 * billing data.
 */
using System;
using Rallatro.Serialization;
using Rallatro.Poll;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class PollPortEditRequestParameters
    {
        public EditAction Action;
        public int Id;
        public string Title;
        public string IpAddress;
        public byte PortNumber;
        public CommunicationLink CommLinkType;
        public ModemModel ModemModel;
        public bool SoftwareCarrierControl;
        public bool Enabled;
        public ushort GprsListenPort;
        public bool DebugEnabled;
        public short MaxConnectionsCount;
        /// <summary>
        /// The dial prefix and the GPRS listen address default to empty strings, while the other
        /// string fields default to null.
        /// </summary>
        public string DialPrefix = "";
        public string Comment;
        public string GprsListenIpAddress = "";
        public int? GroupId;
        public BillingModel BillingModel;
        public Int32 TariffPlanIncludedMinutes;
    }
}
