/*
 * Serializable pair of an access right and a flag that tells whether that right is denied.
 */
using Rallatro.Serialization;
using Rallatro.Administration;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class PermissionInfoEx
    {
        public AccessRight AccessRight;
        public bool IsDenied;

        public PermissionInfoEx(AccessRight accessRight, bool isDenied)
        {
            AccessRight = accessRight;
            IsDenied = isDenied;
        }

        /// <summary>
        /// Declaring the two-argument constructor removes the implicit one, so this explicit
        /// constructor keeps creation without arguments possible.
        /// </summary>
        public PermissionInfoEx()
        {
        }
    }
}
