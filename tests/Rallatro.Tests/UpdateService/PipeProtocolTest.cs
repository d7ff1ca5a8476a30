/*
 * Starts the update service's named-pipe server in process, attaches a handler to CommandReceived,
 * and connects to it as a plain pipe client. The client sends a CheckForUpdates message framed by
 * UpdateServiceProtocol. The test then checks both the request the handler received and the
 * response bag that comes back. A second test checks that ParseMessage refuses a message whose
 * leading byte is altered. The xUnit collection keeps tests sharing the pipe name from running in
 * parallel.
 */
using System;
using System.IO;
using System.IO.Pipes;
using System.Threading.Tasks;
using Rallatro.Common;
using Rallatro.UpdateService.Commands;
using Rallatro.UpdateService.Commands.Responses;
using Rallatro.UpdateService.Control;
using Xunit;

namespace Rallatro.Tests.UpdateService
{
	/// <summary>
	/// Обмен сообщениями со службой обновления через ее сервер именованного канала.
	/// </summary>
	[Collection("UpdateServicePipe")]
	public class PipeProtocolTest
	{
		[Fact]
		public async Task CheckForUpdatesRequest_GoesThroughPipeServer_AndResponseComesBack()
		{
			var date = new DateTime(2024, 5, 17, 10, 30, 0);
			// The server object is created before the client connects, and its Stop call sits in
			// finally so the pipe is released even when an assertion fails.
			var ipc = new Ipc(new PipeSecurity());
			// Written by the handler and asserted only after Stop, so the checks cover what the
			// server side actually received.
			string receivedSource = null;
			IpcCommand receivedCommand = 0;
			ipc.CommandReceived += (session, command, param) =>
			{
				receivedCommand = command;
				receivedSource = PropertyBagSerializer.Deserialize<CheckUpdatesRequest>(param).UpdateSource;
				// The values exercise serialization. DownloadSize is 5 GiB = 5368709120, which
				// exceeds the int range, so it checks that a long survives. WarningMessages holds
				// ampersands and Cyrillic text.
				return Task.FromResult<IResponse>(new CheckUpdatesResponse
				{
					Result = 2,
					Version = "5.1",
					Build = 1234,
					Date = date,
					DownloadSize = 5L * 1024 * 1024 * 1024,
					HasProductDataBaseUpdates = true,
					WarningMessages = "5.1 (1234)&Внимание&http://example.test",
					ErrorCode = Rallatro.UpdateService.UpdateEngineErrorCode.Success,
				});
			};
			try
			{
				using (var client = new NamedPipeClientStream(".", UpdateServiceProtocol.PipeName, PipeDirection.InOut, PipeOptions.Asynchronous))
				{
					// Waits at most 5000 ms for the server to accept.
					client.Connect(5000);
					var request = UpdateServiceProtocol.CreateMessage((uint)IpcCommand.CheckForUpdates,
						PropertyBagSerializer.Serialize(new CheckUpdatesRequest { UpdateSource = @"file:///srv/Обновления" }));
					await client.WriteAsync(request, 0, request.Length);

					// A single 64 KiB read is expected to hold the whole reply.
					var buffer = new byte[64 * 1024];
					var read = client.ReadAsync(buffer, 0, buffer.Length);
					// Timeout guard: if no reply comes within 60 s, WhenAny returns the delay task
					// and Assert.Same fails instead of the test hanging.
					Assert.Same(read, await Task.WhenAny(read, Task.Delay(60000)));
					// read.Result is the number of bytes actually received, and only those are
					// passed to ParseMessage.
					var message = new byte[read.Result];
					Array.Copy(buffer, message, message.Length);

					Assert.True(UpdateServiceProtocol.ParseMessage(message, out var header, out var bag));
					Assert.Equal((uint)IpcCommand.CheckForUpdates, header.Operation);
					var response = PropertyBagSerializer.Deserialize<CheckUpdatesResponse>(bag);
					Assert.Equal(2, response.Result);
					Assert.Equal("5.1", response.Version);
					Assert.Equal(1234, response.Build);
					Assert.Equal(date, response.Date);
					Assert.Equal(5L * 1024 * 1024 * 1024, response.DownloadSize);
					Assert.True(response.HasProductDataBaseUpdates);
					// These fields were left unset in the response, so their defaults, false and
					// null, must also come through unchanged.
					Assert.False(response.HasPluginsUpdates);
					Assert.Null(response.Changelog);
					Assert.Equal("5.1 (1234)&Внимание&http://example.test", response.WarningMessages);
				}
			}
			finally
			{
				ipc.Stop();
			}
			Assert.Equal(IpcCommand.CheckForUpdates, receivedCommand);
			Assert.Equal(@"file:///srv/Обновления", receivedSource);
		}

		[Fact]
		public void ParseMessage_RefusesForeignSignature()
		{
			var message = UpdateServiceProtocol.CreateMessage((uint)IpcCommand.FindBackup, new PropertyBag());
			// XOR with 0xFF flips every bit of the first header byte; ParseMessage must return
			// false rather than throw.
			message[0] ^= 0xFF;

			Assert.False(UpdateServiceProtocol.ParseMessage(message, out _, out _));
		}
	}
}
