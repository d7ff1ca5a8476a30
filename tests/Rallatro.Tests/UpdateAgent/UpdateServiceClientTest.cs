/*
 * Tests UpdateServiceClient and AutoUpdater against an in-process Ipc command server. Each handler
 * returns a fixed response and records what it received. WithService starts the server, runs the
 * client code and always stops the server. The download test builds its own Ipc, because its
 * handler broadcasts progress through that instance. The last test starts no server at all. The
 * "UpdateServicePipe" collection keeps these tests from running at the same time on the one pipe.
 */
using System;
using System.Collections.Generic;
using System.IO.Pipes;
using System.Threading;
using System.Threading.Tasks;
using Rallatro.Common;
using Rallatro.UpdateAgent;
using Rallatro.UpdateService;
using Rallatro.UpdateService.Commands;
using Rallatro.UpdateService.Commands.Responses;
using Rallatro.UpdateService.Control;
using Xunit;

namespace Rallatro.Tests.UpdateAgent
{
	/// <summary>
	/// Агент обновления и сервер команд службы обновления (<see cref="Ipc"/>) по именованному каналу службы
	/// (под Mono — в байтовом режиме).
	/// </summary>
	[Collection("UpdateServicePipe")]
	public class UpdateServiceClientTest
	{
		/// <summary>
		/// Subscribes the handler, runs the client code and always calls Stop, so the next test
		/// finds the pipe free even after a failure.
		/// </summary>
		private static async Task WithService(Ipc.CommandReceivedHandler handler, Func<Task> action)
		{
			var ipc = new Ipc(new PipeSecurity());
			ipc.CommandReceived += handler;
			try
			{
				await action();
			}
			finally
			{
				ipc.Stop();
			}
		}

		[Fact]
		public async Task CheckForUpdates_AsksServiceForSource_AndReadsItsAnswer()
		{
			string source = null;
			CheckUpdatesResponse response = null;
			await WithService((session, command, param) =>
			{
				// Records the update source the client sent, read from the request's property bag.
				source = PropertyBagSerializer.Deserialize<CheckUpdatesRequest>(param).UpdateSource;
				return Task.FromResult<IResponse>(new CheckUpdatesResponse
				{
					Result = 2,
					Version = "5.2",
					Build = 1300,
					WarningMessages = "5.1 (1234)&Остановите опрос&http://example.test/help|5.2 (1300)&Новая схема базы данных&",
				});
			}, async () =>
			{
				using (var client = new UpdateServiceClient())
					response = await client.CheckForUpdatesAsync(@"file:///srv/Обновления", CancellationToken.None);
			});

			Assert.Equal(@"file:///srv/Обновления", source);
			Assert.Equal(2, response.Result);
			Assert.Equal("5.2", response.Version);
			Assert.Equal(1300, response.Build);
			var warnings = WarningEntry.Parse(response.WarningMessages);
			Assert.Equal(new[] { "5.1 (1234)", "5.2 (1300)" }, Array.ConvertAll(warnings, w => w.Version));
			Assert.Equal("Новая схема базы данных", warnings[1].Message);
			Assert.Equal("http://example.test/help", warnings[0].HelpLink);
			Assert.Null(warnings[1].HelpLink);
		}

		[Fact]
		public async Task Download_PassesBroadcastProgressToCallback_AndThrowsServiceErrorCode()
		{
			var progress = new List<string>();
			UpdateServiceException error = null;
			// Built directly rather than through WithService, because the handler needs this
			// instance to broadcast.
			var ipc = new Ipc(new PipeSecurity());
			ipc.CommandReceived += (session, command, param) =>
			{
				// The progress broadcast goes out before the handler returns, so the client gets
				// progress first and the error response after.
				ipc.BroadcastCommand(IpcCommand.DownloadProgress, new DownloadProgressResponse
				{
					FileName = @"Client\Rallatro.Client.exe",
					DownloadedBytes = 512,
					TotalBytes = 1024,
				});
				// A response carrying an error code must make DownloadAsync throw
				// UpdateServiceException with that code and message.
				return Task.FromResult<IResponse>(new Response(UpdateEngineErrorCode.UserCancelled, "Загрузка отменена.", null));
			};
			try
			{
				using (var client = new UpdateServiceClient())
					error = await Assert.ThrowsAsync<UpdateServiceException>(() =>
						client.DownloadAsync((file, downloaded, total, speed) => progress.Add($"{file} {downloaded}/{total}"), CancellationToken.None));
			}
			finally
			{
				ipc.Stop();
			}

			// Exactly one progress call: the broadcast 512 of 1024 bytes.
			Assert.Equal(new[] { @"Client\Rallatro.Client.exe 512/1024" }, progress);
			Assert.Equal(UpdateEngineErrorCode.UserCancelled, error.Code);
			Assert.Equal("Загрузка отменена.", error.Message);
		}

		[Fact]
		public async Task AutoUpdate_NoUpdatesFound_EndsWithoutError()
		{
			// Starts as Error, so the check proves that Update itself returned None for Result 0.
			var result = AutoUpdateError.Error;
			await WithService((session, command, param) =>
				Task.FromResult<IResponse>(new CheckUpdatesResponse { Result = 0 }), async () =>
			{
				using (var autoUpdater = new AutoUpdater(null))
					result = await autoUpdater.Update(CancellationToken.None);
			});

			Assert.Equal(AutoUpdateError.None, result);
		}

		[Fact]
		public async Task AutoUpdate_FailedCheck_EndsWithError()
		{
			// Starts as None, so the check proves that the error code in the response turned the
			// result into Error.
			var result = AutoUpdateError.None;
			await WithService((session, command, param) =>
				Task.FromResult<IResponse>(new CheckUpdatesResponse { ErrorCode = UpdateEngineErrorCode.NoUpdateSources, ErrorMessage = "Нет источников обновлений." }), async () =>
			{
				using (var autoUpdater = new AutoUpdater(null))
					result = await autoUpdater.Update(CancellationToken.None);
			});

			Assert.Equal(AutoUpdateError.Error, result);
		}

		[Fact]
		public async Task CheckForUpdates_NoServiceListening_ReportsServiceNotAvailable()
		{
			// No Ipc is running, so the client must fail with its own exception type and a message
			// about the service being unavailable.
			using (var client = new UpdateServiceClient())
			{
				var error = await Assert.ThrowsAsync<UpdateServiceClientException>(() =>
					client.CheckForUpdatesAsync(null, CancellationToken.None));
				Assert.Contains("недоступна", error.Message);
			}
		}
	}
}
