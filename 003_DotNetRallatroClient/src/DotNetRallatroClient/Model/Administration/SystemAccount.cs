/*
 * Identifies built-in accounts: 0 for none, 1 for the administrator, 2 for the polling service.
 */
using System.ComponentModel;

namespace Rallatro.Administration
{
    public enum SystemAccount
    {
        None = 0,
        [Description("Администратор")]
        Administrator = 1,
        [Description("Служба опроса")]
        PollHost = 2
    }
}
