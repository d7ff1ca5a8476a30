using System;
using System.Threading.Tasks;
using Rallatro.Common;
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
            var received = new TaskCompletionSource<string>();
            watcher.AddEntityChanged<Models.ServiceCompany>(EntityType.ServiceCompany, -1, (operation, id, company) => received.TrySetResult(operation + " " + company.Title));

            // Подписка уходит на сервер асинхронно: изменение повторяется, пока обработчик не получит его.
            for (int attempt = 0; attempt < 20 && !received.Task.IsCompleted; attempt++)
            {
                await editor.ServiceCompanies.NewServiceCompany("Теплосервис").SaveAsync();
                await Task.WhenAny(received.Task, Task.Delay(TimeSpan.FromSeconds(1)));
            }

            Assert.True(received.Task.IsCompleted);
            Assert.Equal(EntityOperationType.New + " Теплосервис", received.Task.Result);
            await editor.DisconnectAsync();
            await watcher.DisconnectAsync();
        }
    }
}
