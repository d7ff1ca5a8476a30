/*
 * Login methods as bit flags, so Basic | Windows (0x3) enables both; None is zero.
 */
using System.ComponentModel;

namespace Rallatro.Administration
{
    [System.Flags]
    public enum AccountAuthenticationMode : byte
    {
        None = 0x0,

        [Description("По логину и паролю")]
        Basic = 0x1,

        [Description("Windows")]
        Windows = 0x2
    }
}
