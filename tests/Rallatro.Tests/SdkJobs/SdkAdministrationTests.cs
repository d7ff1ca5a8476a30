/*
 * Exercises the administration side of the SDK against the server that StandInFixture connects to.
 * It covers accounts and account groups, system parameters, the system and account logs, licence
 * activation and password recovery by a mailed token. Each test first writes data through the
 * default connection, then reads it back, sometimes through a second connection opened as the
 * account it just created. Every connection a test opens is disconnected at its end. The fixture
 * is shared by all tests in the class, so tests find their own records by login, title or id
 * rather than relying on whole lists.
 */
using System;
using System.Linq;
using System.Security;
using System.Threading.Tasks;
using Rallatro.Administration;
using Rallatro.Core;
using Rallatro.Http.Administration;
using Rallatro.Interop;
using Rallatro.Networking;
using Rallatro.Security;
using Xunit;

namespace Rallatro.Tests.SdkJobs
{
    /// <summary>
    /// xUnit creates one StandInFixture for the whole class and passes it to the constructor of
    /// every test instance.
    /// </summary>
    public class SdkAdministrationTests : IClassFixture<StandInFixture>
    {
        private readonly StandInFixture _standIn;

        public SdkAdministrationTests(StandInFixture standIn) { _standIn = standIn; }

        [Fact]
        public async Task AccountsSystemParametersSystemLogAccountLogAndLicence_AreReadAndSaved()
        {
            var server = await _standIn.ConnectAsync();
            var account = server.Accounts.NewAccount("dispatcher", "Диспетчер");
            // The password travels with the save request, and the later login as dispatcher
            // depends on it.
            await account.SaveAsync(new SaveAccountOptions { RequestParameters = new AccountEditRequestParameters { Password = "dispatcher" } });
            var parameters = await server.SystemParameters.GetAsync();
            // Only one flag is changed, but the whole parameter set is written back, so the second
            // GetAsync must return the flag set.
            parameters.Other.SaveGeneratedReportToDataBase = true;
            await server.SystemParameters.SetAsync(parameters, new SaveSystemParametersOptions());

            var accounts = await server.Accounts.GetListAsync();
            var saved = await server.SystemParameters.GetAsync();
            var units = await server.SystemParameters.GetDefaultDisplayUnitsAsync();
            var publicAccounts = await server.Accounts.GetListLimitedAsync();
            // A window of one hour on either side of now covers the log entries that the calls
            // above have just produced.
            var log = await server.SystemLog.GetListAsync(DateTime.UtcNow.AddHours(-1), DateTime.UtcNow.AddHours(1));
            // These three bytes are not a licence, so the server must reject them with
            // RallatroServerException; both connections still report a null License afterwards.
            await Assert.ThrowsAsync<RallatroServerException>(() => server.RestClient.ActivateLicense(new byte[] { 1, 2, 3 }));
            var dispatcher = await _standIn.ConnectAsync("dispatcher", "dispatcher");
            // Asks for the log of the current account and of the dispatcher account; the assertion
            // below expects exactly the logins admin and dispatcher, so the default connection is
            // the admin account.
            var accountLog = await server.AccountLog.GetAccountLogAsync(new[] { server.Accounts.Current.Id, dispatcher.Accounts.Current.Id },
                DateTime.UtcNow.AddHours(-1), DateTime.UtcNow.AddHours(1));

            Assert.Contains("dispatcher", accounts.Select(a => a.Login));
            Assert.True(saved.Other.SaveGeneratedReportToDataBase);
            Assert.Contains(units.SystemsDefaultDisplayUnits, u => u.SystemType == SystemType.Heat);
            Assert.Contains("Диспетчер", publicAccounts.Select(a => a.DisplayName));
            Assert.Contains(log, r => r.Message.Contains("Admin/SystemParameters"));
            Assert.Null(server.License);
            Assert.Null(dispatcher.License);
            // Distinct and OrderBy keep the check independent of how many entries each account has
            // and of the order the server returns them in.
            Assert.Equal(new[] { "admin", "dispatcher" }, accountLog.Select(l => l.Login).Distinct().OrderBy(l => l));
            Assert.Equal("Диспетчер", dispatcher.Accounts.Current.DisplayName);
            await dispatcher.DisconnectAsync();
            await server.DisconnectAsync();
        }

        [Fact]
        public async Task AccountGroups_TwoSavedWithMembers_ListedAndReadById()
        {
            var server = await _standIn.ConnectAsync();
            var accounts = await server.Accounts.GetListAsync();
            var dispatchers = server.Accounts.NewAccountGroup("Диспетчеры", false);
            // Members are taken from the server's account list, so the operator account must
            // already exist in the fixture's data.
            dispatchers.Accounts.Add(accounts.Single(a => a.Login == "operator"));
            await dispatchers.SaveAsync();
            var admins = server.Accounts.NewAccountGroup("Администраторы", false);
            admins.Accounts.Add(accounts.Single(a => a.Login == "admin"));
            // The operator is placed in both groups, so membership of one group does not exclude
            // another.
            admins.Accounts.Add(accounts.Single(a => a.Login == "operator"));
            await admins.SaveAsync();

            var list = await server.Accounts.GetAccountGroupListAsync();
            var read = await server.Accounts.GetAccountGroupByIdAsync(admins.Id);

            // The first group is checked only through the list and the second only through
            // GetAccountGroupByIdAsync, so both read paths are covered.
            Assert.Equal(new[] { "Оператор" }, list.Single(g => g.Title == "Диспетчеры").Accounts.Select(a => a.DisplayName));
            Assert.Equal("Администраторы", read.Title);
            // Display names are sorted because the test does not fix the order in which members
            // come back.
            Assert.Equal(new[] { "Администратор", "Оператор" }, read.Accounts.Select(a => a.DisplayName).OrderBy(n => n));
            await server.DisconnectAsync();
        }

        [Fact]
        public async Task PasswordRecovery_TokenFromTheMail_SetsNewPassword()
        {
            var admin = await _standIn.ConnectAsync();
            var account = admin.Accounts.NewAccount("cashier", "Кассир");
            account.EMail = "cashier@localhost";
            await account.SaveAsync(new SaveAccountOptions { RequestParameters = new AccountEditRequestParameters { Password = "old-secret" } });

            // Recovery is started by a separate AccountRecovery that knows only the server address
            // and logs in as nobody; it should queue a mail to the account's e-mail.
            await new AccountRecovery(_standIn.Address).RecoverAccountAsync("cashier");
            // The mail log is read through the admin connection; Single by recipient fails if
            // recovery produced no mail, or more than one, for this account.
            var mail = (await admin.Messages.GetMessageLogAsync(DateTime.UtcNow.AddHours(-1), DateTime.UtcNow.AddHours(1)))
                .Single(m => m.RecipientAddress == "cashier@localhost");
            var recovery = new AccountRecovery(_standIn.Address);
            // The whole message text is passed as the token, both to check it and to reset the
            // password.
            Assert.True(await recovery.CheckTokenAsync(mail.Message));
            var password = new SecureString();
            // SecureString offers no constructor that takes a string, so it is filled one
            // character at a time.
            foreach (var c in "new-secret") password.AppendChar(c);
            await recovery.ResetPasswordAsync(mail.Message, password);

            // Logging in with the new password is what proves the reset took effect.
            var cashier = await _standIn.ConnectAsync("cashier", "new-secret");
            Assert.Equal("cashier", cashier.Accounts.Current.Login);
            await cashier.DisconnectAsync();
            await admin.DisconnectAsync();
        }
    }
}
