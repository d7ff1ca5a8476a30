using System;
using System.Threading.Tasks;
using Rallatro.Interop;
using Rallatro.Networking;
using Rallatro.Tests.ServerCopy;

namespace Rallatro.Tests.SdkJobs
{
    /// <summary>
    /// Один заменитель сервера на класс тестов.
    /// </summary>
    public sealed class StandInFixture : IDisposable
    {
        /// <summary>
        /// One server process per test class. It lives as long as the fixture and is killed in
        /// Dispose.
        /// </summary>
        internal StandInServer Server { get; } = new StandInServer();

        /// <summary>
        /// Запускает заменитель и, как пользователь новой системы, создает первую территорию:
        /// сервер отдает ее при входе как территорию по умолчанию для новых объектов учета; и первый статус
        /// обслуживания (с идентификатором 1 - его получают новые точки учета).
        /// </summary>
        public StandInFixture()
        {
            // A constructor cannot await, so each async call blocks here until it completes.
            var server = ConnectAsync().GetAwaiter().GetResult();
            var territory = server.Territories.NewTerritory("Город", server.TimeZones.Local);
            territory.SaveAsync().GetAwaiter().GetResult();
            server.ServicingStatus.NewServicingStatus("В работе").SaveAsync().GetAwaiter().GetResult();
            server.DisconnectAsync().GetAwaiter().GetResult();
        }

        public Uri Address => Server.Address;

        /// <summary>
        /// Подключается от имени admin/admin, как это делает программа пользователя.
        /// </summary>
        public async Task<RallatroServer> ConnectAsync(string login = "admin", string password = "admin")
        {
            var server = new RallatroServer("SdkJobs");
            await server.ConnectAsync(Address, new BasicAuthenticationInfo(login, password));
            return server;
        }

        /// <summary>
        /// Ждет, пока сервер примет подписки на рассылки, уже отправленные соединением: SDK отправляет подписку, не дожидаясь ответа,
        /// а снятие подписки ждет ответа сервера, который выполняет вызовы одного соединения по очереди.
        /// </summary>
        internal static Task SubscriptionsAcceptedAsync(RallatroServer server) =>
            server.RemoveNotification(server.AddNotification(Operation.NOTIFY_POLL_LOG_MESSAGE, EntityType.PollSession, 0, data => { }));

        /// <summary>
        /// After this, connecting through the fixture fails because the server process is gone.
        /// </summary>
        public void Dispose() => Server.Dispose();
    }
}
