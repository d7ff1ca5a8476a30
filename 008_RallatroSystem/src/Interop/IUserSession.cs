/*
 * A request shape that bounds a user session query by a start and end date.
 */
using System;

namespace Rallatro.Interop
{
	[Rallatro.Serialization.RallatroSerializable]
	public class UserSessionGetRequestParameters
	{
		public DateTime StartDate;
		public DateTime EndDate;
	}
}
