/*
 * Holds the two account lists for a node, fixed at construction: accounts granted access directly
 * and accounts granted access through groups.
 */
using System;
using Rallatro.Core;

namespace Rallatro.Administration
{
    public class GrantedNodeAccounts
    {
        public AccountBase[] DirectAccessAccountsList { get; }
        public AccountBase[] GroupAccessAccountsList { get; }

        internal GrantedNodeAccounts(AccountBase[] directAccessAccounts, AccountBase[] groupAccessAccounts)
        {
            // Both arrays are required and a null for either throws, but an empty array is
            // accepted.
            DirectAccessAccountsList = directAccessAccounts ?? throw new ArgumentNullException(nameof(directAccessAccounts));
            GroupAccessAccountsList = groupAccessAccounts ?? throw new ArgumentNullException(nameof(groupAccessAccounts));
        }
    }
}
