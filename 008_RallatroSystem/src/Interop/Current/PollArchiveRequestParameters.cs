/*
 * Serializable request types for manual polling. BasePollRequestParameters holds the start mode,
 * the connection id, an optional port or port group, and the measure points. The archive request
 * inherits these fields and adds a data mask, the poll interval, an absent-data-only flag and
 * extra manual options. Those options cover device detection, the connection timeout, debug
 * output, the GSM protocol, GPRS auto disconnect and time correction.
 */
using System;

using Rallatro.Poll;
using Rallatro.Core;
using Rallatro.Common;
using Rallatro.Utils;
using Rallatro.Serialization;
using Rallatro.Serialization.Soap;
using Rallatro.Data;

namespace Rallatro.Interop
{
	[RallatroSerializable]
	public class BasePollRequestParameters
	{
		public PollManualStartMode StartMode;
		public int PollConnectionId;
		public int? PollPortId;
		public int? PollPortGroupId;
		public Int32[] MeasurePoints;
	}

	[RallatroSerializable]
	public class ManualPollAdditionalParameters
	{
		public bool DetectDevice;
		public Int16 ConnectionTimeOut;
		/// <summary>
		/// Debug output stays off unless the caller sets this flag.
		/// </summary>
		public bool DebugEnabled = false;
		public GsmProtocol GsmProtocol;
		public bool GprsAutoDisconnect;
		public Boolean PerformTimeCorrection;
	}

	[RallatroSerializable]
	public class PollArchiveRequestParameters : BasePollRequestParameters	
	{
		public DeviceDataType RequestedDataMask;

		public DateTime PollStartInterval;
		public DateTime PollEndInterval;

		public bool AbsentDataOnly;

		public ManualPollAdditionalParameters Additional;
	}
}
