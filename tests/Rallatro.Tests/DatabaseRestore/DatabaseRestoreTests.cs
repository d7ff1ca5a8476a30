/*
 * Tests the database restore tool without a SQL Server or service present. Each of the first three
 * tests calls TestDisplay.Ensure before creating WinForms objects. The workers are started from a
 * pool thread, and the Completed event is then awaited through a ManualResetEventSlim with a
 * 90-second limit. Log lines reach the test through the static SignalLogger event. The detector
 * tests write a temporary server config file, read it and check the connection string built from
 * it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Rallatro.Tools.DatabaseRestore;
using Xunit;

namespace Rallatro.Tests.DatabaseRestore
{
    /// <summary>
    /// The xUnit collection makes these tests run one after another with the other classes in it,
    /// never in parallel with them.
    /// </summary>
    [Collection("UpdateServicePipe")]
    public class DatabaseRestoreTests
    {
        [Fact]
        public void Restore_WithoutSqlServer_CompletesWithConnectionError()
        {
            // Provides an X display when none is set and stops WinForms from installing its
            // synchronization context on this thread.
            TestDisplay.Ensure();
            var messages = new List<string>();
            // Messages come from the worker thread, so the list is locked on both write and read.
            SignalLogger.ReceiveMessageEventHandler handler = m => { lock (messages) messages.Add(m); };
            SignalLogger.ReceiveMessage += handler;
            try
            {
                using (var owner = new Control())
                using (var restore = new Rallatro.Tools.DatabaseRestore.DatabaseRestore(owner))
                {
                    var done = new ManualResetEventSlim();
                    RunWorkerCompletedEventArgs result = null;
                    restore.Completed += (s, e) => { result = e; done.Set(); };
                    var settings = new RestoreSettings
                    {
                        Server = "localhost,1",
                        DatabaseName = "RALLATRO",
                        User = "sa",
                        Password = "пароль",
                        BackupFile = @"C:\Backup\RALLATRO.bak",
                        AccessMode = RallatroServerAccess.None
                    };
                    // запуск из потока без контекста синхронизации окна: завершение приходит в пул потоков
                    Task.Run(() => restore.Restore(settings)).Wait();

                    // False here means Completed never fired within 90 seconds.
                    Assert.True(done.Wait(TimeSpan.FromSeconds(90)));
                    Assert.IsType<Rallatro.Tools.DatabaseRestore.RallatroException>(result.Error);
                    Assert.StartsWith("Не удалось установить подключение.", result.Error.Message);
                    lock (messages)
                        Assert.Contains(messages, m => m.Contains("Сервер: \"localhost,1\"") && m.Contains("Пользователь: \"sa\""));
                }
            }
            finally
            {
                // The event is static, so without this the handler would keep collecting messages
                // from later tests.
                SignalLogger.ReceiveMessage -= handler;
            }
        }

        [Fact]
        public void MainForm_PrefillsDefaults_AndMakesSettingsFromChoices()
        {
            TestDisplay.Ensure();
            using (var form = new MainForm())
            {
                form.Show();
                try
                {
                    // на этой машине нет сервера ЛЭРС УЧЕТ: значения по умолчанию из RallatroServerDetector
                    Assert.Equal(@"(local)\LERS", Find<TextBox>(form, "serverTextBox").Text);
                    Assert.Equal("RALLATRO", Find<TextBox>(form, "databaseTextBox").Text);

                    Find<RadioButton>(form, "sqlAuthRadioButton").Checked = true;
                    Find<TextBox>(form, "userTextBox").Text = "sa";
                    Find<TextBox>(form, "passwordTextBox").Text = "пароль";
                    // The path is typed in quotes; the settings get it without them, as checked
                    // below.
                    Find<TextBox>(form, "backupFileTextBox").Text = "\"D:\\Backup\\RALLATRO.bak\"";
                    // The combo items are in enum order, so the enum value is the index.
                    Find<ComboBox>(form, "accessModeComboBox").SelectedIndex = (int)RallatroServerAccess.SqlLogin;
                    Find<TextBox>(form, "serverLoginTextBox").Text = "rallatro";
                    Find<TextBox>(form, "serverPasswordTextBox").Text = "secret";

                    var settings = form.GetRestoreSettings();
                    Assert.False(settings.WinAuth);
                    Assert.Equal("sa", settings.User);
                    Assert.Equal("пароль", settings.Password);
                    Assert.Equal(@"D:\Backup\RALLATRO.bak", settings.BackupFile);
                    Assert.Equal(RallatroServerAccess.SqlLogin, settings.AccessMode);
                    // The property name is used as declared, in lower camel case.
                    Assert.Equal("rallatro", settings.serverSqlLogin);
                    Assert.Equal("secret", settings.ServerSqlPassword);
                }
                finally
                {
                    form.Close();
                }
            }
        }

        [Fact]
        public void StartServer_WithoutService_CompletesWithServiceNotFound()
        {
            TestDisplay.Ensure();
            using (var owner = new Control())
            {
                // There is no service on the test machine, so the start attempt fails with "not
                // found".
                var starter = new RallatroServerStarter(owner);
                var done = new ManualResetEventSlim();
                RunWorkerCompletedEventArgs result = null;
                starter.Completed += (s, e) => { result = e; done.Set(); };
                Task.Run(() => starter.Start()).Wait();

                Assert.True(done.Wait(TimeSpan.FromSeconds(90)));
                Assert.IsType<Rallatro.Tools.DatabaseRestore.RallatroException>(result.Error);
                // The Russian text means "not found".
                Assert.Contains("не найдена", result.Error.Message);
            }
        }

        [Fact]
        public void Detector_ReadsServerConfigFile_AndBuildsConnectionString()
        {
            // No connectionString element, so the string is built from sqlServer, dataBaseName and
            // commandTimeout.
            var file = WriteConfig(
                "<provider>SqlServer</provider><sqlServer>db-host\\LERS</sqlServer><dataBaseName>RALLATRO_TEST</dataBaseName><commandTimeout>30</commandTimeout>");
            try
            {
                var settings = RallatroServerDetector.Read(file);
                RallatroServerDetector.CreateConnectionString(settings);

                var connection = new SqlConnectionStringBuilder(settings.ConnectionString);
                Assert.Equal("db-host\\LERS", connection.DataSource);
                Assert.Equal("RALLATRO_TEST", connection.InitialCatalog);
                // commandTimeout 30 becomes the connect timeout of 30 seconds.
                Assert.Equal(30, connection.ConnectTimeout);
                // No credentials were given, so Windows authentication is used.
                Assert.True(connection.IntegratedSecurity);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void Detector_KeepsConnectionStringOfServerConfig()
        {
            var file = WriteConfig(
                "<provider>SqlServer</provider><connectionString>Data Source=db-host;Initial Catalog=RALLATRO;User ID=rallatro;Password=secret</connectionString>");
            try
            {
                var settings = RallatroServerDetector.Read(file);
                RallatroServerDetector.CreateConnectionString(settings);

                var connection = new SqlConnectionStringBuilder(settings.ConnectionString);
                Assert.False(connection.IntegratedSecurity);
                Assert.Equal("rallatro", connection.UserID);
                // No sqlServer element, so SqlServer keeps the detector default.
                Assert.Equal(@"(local)\LERS", settings.SqlServer);
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Searches all nested controls; indexing [0] throws if no control has that name.
        /// </summary>
        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        private static string WriteConfig(string dataBase)
        {
            // A GUID in the name keeps parallel runs from sharing one file.
            var file = Path.Combine(Path.GetTempPath(), "Rallatro.Server." + Guid.NewGuid().ToString("N") + ".xml");
            // The fragment is placed inside configuration/dataBase, the shape the detector reads.
            File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<configuration><dataBase>" + dataBase + "</dataBase></configuration>");
            return file;
        }
    }
}
