/*
 * Creates a node, a job type, and a job for that node assigned to the current account, adds one
 * comment to the job, and checks the job list, the type list and the comment list.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Rallatro.Core;
using Xunit;

namespace Rallatro.Tests.SdkJobs
{
    public class SdkNodeJobTests : IClassFixture<StandInFixture>
    {
        private readonly StandInFixture _standIn;

        public SdkNodeJobTests(StandInFixture standIn) { _standIn = standIn; }

        [Fact]
        public async Task NodeJob_WithTypeAndComment_IsSavedAndListed()
        {
            var server = await _standIn.ConnectAsync();
            var node = server.Nodes.NewNode("ЦТП 3");
            await node.SaveAsync();
            var type = server.NodeJobs.NewNodeJobType("Поверка");
            await type.SaveAsync();
            var job = server.NodeJobs.NewNodeJob(node, null, DateTime.Today, DateTime.Today.AddDays(7), "Поверка счетчика", "Снять и сдать в поверку",
                server.Accounts.Current, type);
            // The job is saved before AddCommentAsync, so the comment is attached to a job that
            // already exists on the server.
            await job.SaveAsync();
            await job.AddCommentAsync("Счетчик снят");

            // Single on the job list, and later on the type list, requires these to be the only
            // ones on the server.
            var jobs = await server.NodeJobs.GetListAsync(true);
            var comments = await jobs.Single().GetCommentsListAsync();

            Assert.Equal("Поверка счетчика", jobs.Single().Title);
            Assert.Equal("Поверка", (await server.NodeJobs.GetNodeJobTypeListAsync()).Single().Title);
            Assert.Equal("Счетчик снят", comments.Single().Text);
            await server.DisconnectAsync();
        }
    }
}
