/*
 * Checks that changes saved through one connection reach change handlers on another. An operator
 * connection subscribes to service company creation and to node, measure point and node group
 * changes, while the admin connection makes those changes. Each handler completes its own
 * TaskCompletionSource. The test repeats the changes until all four have fired or the attempts run
 * out.
 */
using System;
using System.Threading.Tasks;
using Rallatro.Common;
using Rallatro.Core;
using Rallatro.Interop;
using Xunit;

namespace Rallatro.Tests.SdkJobs
{
    public class SdkNotificationTests : IClassFixture<StandInFixture>
    {
        private readonly StandInFixture _standIn;

        public SdkNotificationTests(StandInFixture standIn) { _standIn = standIn; }

        [Fact]
        public async Task ChangeMadeByOneServer_ReachesAnotherServersHandler()
        {
            var watcher = await _standIn.ConnectAsync("operator", "operator");
            var editor = await _standIn.ConnectAsync();
            var node = editor.Nodes.NewNode("Котельная 5");
            await node.SaveAsync();
            var point = node.NewMeasurePoint("Отопление", SystemType.Heat);
            await point.SaveAsync();
            var group = editor.NodeGroups.NewNodeGroup("Котельные района", "");
            group.Nodes = new[] { node.Id };
            await group.SaveAsync();
            // TrySetResult is used because the changes are repeated and a handler may fire more
            // than once; only the first value is kept.
            var received = new TaskCompletionSource<string>();
            var nodeChanged = new TaskCompletionSource<string>();
            var pointChanged = new TaskCompletionSource<string>();
            var groupChanged = new TaskCompletionSource<int[]>();
            watcher.AddEntityChanged<Models.ServiceCompany>(EntityType.ServiceCompany, -1, (operation, id, company) => received.TrySetResult(operation + " " + company.Title));
            watcher.Nodes.NodeChanged += (sender, e) => nodeChanged.TrySetResult(e.Node.Title);
            watcher.MeasurePoints.MeasurePointChanged += (sender, e) => pointChanged.TrySetResult(e.MeasurePoint.Title);
            watcher.NodeGroups.NodeGroupChanged += (sender, e) => groupChanged.TrySetResult(e.NodeGroup.Nodes);
            // This combined task completes only after every one of the four handlers has fired at
            // least once.
            var all = Task.WhenAll(received.Task, nodeChanged.Task, pointChanged.Task, groupChanged.Task);

            // Подписка уходит на сервер асинхронно: изменения повторяются, пока обработчики не получат их.
            for (int attempt = 0; attempt < 20 && !all.IsCompleted; attempt++)
            {
                // Every round creates another company with the same title and saves the same new
                // titles again, so the asserted values do not depend on which round a handler saw.
                await editor.ServiceCompanies.NewServiceCompany("Теплосервис").SaveAsync();
                node.Title = "Котельная 5А";
                await node.SaveAsync();
                point.Title = "Отопление 2";
                await point.SaveAsync();
                group.Title = "Котельные";
                await group.SaveAsync();
                // Each round waits at most one second, so the loop gives up after about twenty
                // rounds.
                await Task.WhenAny(all, Task.Delay(TimeSpan.FromSeconds(1)));
            }

            Assert.True(all.IsCompleted);
            // All four tasks are complete at this point, so reading Result does not block.
            Assert.Equal(EntityOperationType.New + " Теплосервис", received.Task.Result);
            Assert.Equal("Котельная 5А", nodeChanged.Task.Result);
            Assert.Equal("Отопление 2", pointChanged.Task.Result);
            Assert.Equal(new[] { node.Id }, groupChanged.Task.Result);
            await editor.DisconnectAsync();
            await watcher.DisconnectAsync();
        }
    }
}
