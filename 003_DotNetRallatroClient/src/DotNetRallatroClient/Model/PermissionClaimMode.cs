/*
 * Claim-check modes in declaration order: Any 0, All 1, MustBeAdmin 2, MustBePollService 3.
 */
namespace Rallatro
{
    public enum PermissionClaimMode
    {
        Any,
        All,
        MustBeAdmin,
        MustBePollService
    }
}
