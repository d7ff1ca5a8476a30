/*
 * Permission claim attribute fixed to MustBeAdmin mode, passing an empty access-right array to the
 * base class.
 */
namespace Rallatro.Administration
{
	public class AdminPermissionClaimAttribute : PermissionClaimAttribute
	{
		public AdminPermissionClaimAttribute()
			: base(PermissionClaimMode.MustBeAdmin, new AccessRight[0]) { }
	}
}
