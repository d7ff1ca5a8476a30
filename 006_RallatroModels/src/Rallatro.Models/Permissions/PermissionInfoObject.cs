/*
 * Pairs an access right with a denied flag; the two-argument constructor sets both, and the empty
 * one leaves the defaults.
 */
using Rallatro.Administration;

namespace Rallatro.Interop;

public class PermissionInfoExObject
{
    public AccessRight AccessRight;

    public bool IsDenied;

    public PermissionInfoExObject()
    {
    }

    public PermissionInfoExObject(AccessRight accessRight, bool isDenied)
    {
        AccessRight = accessRight;
        IsDenied = isDenied;
    }
}
