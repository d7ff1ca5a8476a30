/*
 * Permission claim attribute fixed to MustBePollService mode, passing an empty access-right array
 * to the base class.
 */
namespace Rallatro.Administration
{
	public class PollServicePermissionClaimAttribute : PermissionClaimAttribute
	{
		public PollServicePermissionClaimAttribute()
			: base(PermissionClaimMode.MustBePollService, new AccessRight[0]) { }
	}
}
