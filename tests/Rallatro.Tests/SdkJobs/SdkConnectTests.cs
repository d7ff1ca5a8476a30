/*
 * Connects a RallatroServer directly with basic credentials. A correct login yields a success
 * result, the operator's permissions, and the code Normal on the Disconnected event. A wrong
 * password throws AuthorizationFailedException and leaves the server unconnected.
 */
using System;
using System.Threading.Tasks;
using Rallatro.Administration;
using Rallatro.Networking;
using Xunit;

namespace Rallatro.Tests.SdkJobs
{
    public class SdkConnectTests : IClassFixture<StandInFixture>
    {
        private readonly StandInFixture _standIn;

        public SdkConnectTests(StandInFixture standIn) { _standIn = standIn; }

        [Fact]
        public async Task Connect_LogsInAsAccount_AndLogsOut()
        {
            var server = new RallatroServer("SdkJobs");
            var result = await server.ConnectAsync(_standIn.Address, new BasicAuthenticationInfo("operator", "operator"));

            Assert.IsType<ServerConnectSuccessResult>(result);
            Assert.True(server.IsConnected);
            Assert.Equal("operator", server.Accounts.Current.Login);
            // The operator may view data but not edit nodes, so the check covers one granted right
            // and one denied right.
            Assert.True(server.IsPermissionGranted(AccessRight.ViewData));
            Assert.False(server.IsPermissionGranted(AccessRight.EditNode));

            // The variable starts at a value other than Normal, so the final assertion passes only
            // if the handler actually ran.
            var disconnected = DisconnectionCode.LogoutFailed;
            // The handler is subscribed before DisconnectAsync so that it catches the event raised
            // during the disconnect.
            server.Disconnected += (sender, e) => disconnected = e.Code;
            await server.DisconnectAsync();
            Assert.False(server.IsConnected);
            Assert.Equal(DisconnectionCode.Normal, disconnected);
        }

        [Fact]
        public async Task Connect_WithWrongPassword_ThrowsSdkError()
        {
            var server = new RallatroServer("SdkJobs");

            var ex = await Assert.ThrowsAsync<AuthorizationFailedException>(() => server.ConnectAsync(_standIn.Address, new BasicAuthenticationInfo("admin", "wrong")));
            // The server's own message text is expected to appear inside the exception message.
            Assert.Contains("Имя входа или пароль указаны неверно", ex.Message);
            Assert.False(server.IsConnected);
        }
    }
}
