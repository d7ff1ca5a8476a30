/*
 * Collects the accounts that can reach one node, both those granted directly and those granted
 * through groups, and fetches the two lists concurrently.
 */
using System.Threading.Tasks;
using Rallatro.Core;

namespace Rallatro.Administration
{
    public static class NodeExtensions
    {
        public static async Task<GrantedNodeAccounts> GetGrantedAccounts(this Node node)
        {
            var directAccessAccountsTask = node.Server.Accounts.GetListLimitedAsyncInternal(node.Id);
            var groupAccessAccountsTask = node.Server.Accounts.GetNodeGrantedAccountsThroughGroups(node);
            // Both requests are already running. WhenAll waits for both and faults if either
            // fails, and the awaits that follow only read finished results.
            await Task.WhenAll(directAccessAccountsTask, groupAccessAccountsTask);

            var directAccessAccounts = (await directAccessAccountsTask);
            var groupAccessAccounts = (await groupAccessAccountsTask);

            return new GrantedNodeAccounts(directAccessAccounts, groupAccessAccounts);
        }
    }
}
