/*
 * Request payload carrying a measure point identifier, a node identifier and a title.
 */
using System;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
	[RallatroSerializable]
	public class MeasurePointMoveRequestParameters
	{
		public Int32 MeasurePointId;
		public Int32 NodeId;
		public String Title;
	}
}
