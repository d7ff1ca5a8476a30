using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using Rallatro.UpdateService.Utils;
using NLog;

namespace Rallatro.UpdateService.Core
{
	/// <summary>
	/// Выполняет загрузку и запуск на выполнение установщика для самообновления.
	/// </summary>
	class SelfUpdater : IDisposable
	{
		private RSACryptoServiceProvider rsaProvider;
		
		public SelfUpdater(string xmlParameters)
		{
			if (xmlParameters == null)
				throw new ArgumentNullException(nameof(xmlParameters));
			if (logger == null)
				throw new ArgumentNullException(nameof(logger));

			// The key imported from the XML replaces the one this constructor sets up, so the XML
			// decides the effective key.
			this.rsaProvider = new RSACryptoServiceProvider(1024);
			this.rsaProvider.FromXmlString(xmlParameters);
		}

		/// <summary>
		/// Выполняет загрузку и запуск установщика самообновления.
		/// </summary>
		/// <param name="distribution">Описание установщика для загрузки.</param>
		/// <param name="signature">Цифровая подпись установщика.</param>
		/// <param name="updateSource">Источник обновления.</param>
		/// <returns>Дескриптор запущенного процесса установщика.</returns>
		public async Task<IntPtr> Install(UpdateDistributionEntry distribution, byte[] signature, UpdateSource updateSource)
		{
			if (distribution == null)
				throw new ArgumentNullException(nameof(distribution));
			if (signature == null)
				throw new ArgumentNullException(nameof(signature));
			if (updateSource == null)
				throw new ArgumentNullException(nameof(updateSource));

			// Загрузка файла установщика
			string installerFileName = this.GenerateLocalFileName();
			// Order matters: download, then checksum, then signature, then launch. Nothing runs
			// until both checks pass.
			await this.Download(updateSource, distribution, installerFileName);

			// Проверка электронной подписи файла установщика
			bool signatureValid;
			try
			{
				// Verifies a PKCS#1 signature over the SHA-1 hash of the whole file.
				signatureValid = this.CheckFileSignature(installerFileName, signature);
			}
			catch (Exception excp) when (excp is IOException || excp is UnauthorizedAccessException || excp is CryptographicException)
			{
				throw new UpdateException("Не удалось проверить подпись установщика самобновления. " + excp.Message);
			}
			if (!signatureValid)
				throw new UpdateException("Электронная подпись установщика самобновления недействительна.");

			// Запуск файла установщика
			try
			{
				// Only Win32Exception is wrapped; other launch errors propagate unchanged.
				return this.RunInstaller(installerFileName);
			}
			catch (Win32Exception excp)
			{
				throw new UpdateException("Ошибка запуска установщика самообновления. " + excp.Message);
			}
		}

		/// <summary>
		/// Генерирует имя для локального файла установщика.
		/// </summary>
		/// <returns>Сгенерированное имя файла установщика.</returns>
		private string GenerateLocalFileName()
		{
			// Tries Rallatro.SelfUpdate.0000.exe through FFFF.exe, 65536 names in all. The four
			// hex digits match the "????" pattern in DeleteTemporaryFiles. The name is only
			// checked, not reserved.
			for (int i = 0; i <= 0xffff; i++)
			{
				string fileName = Path.Combine(Path.GetTempPath(), String.Format("Rallatro.SelfUpdate.{0:X4}.exe", i));
				if (!File.Exists(fileName))
					return fileName;
			}
			throw new UpdateException("Не удалось создать временный файл установщика самообновления.");
		}

		/// <summary>
		/// Удаляет временные файлы, созданные во время предыдущего сеанса обновлений.
		/// </summary>
		public static void DeleteTemporaryFiles(string updaterDirectory)
		{
			// Удаляем временный файл установщика
			foreach (string fileName in Directory.GetFiles(Path.GetTempPath(), "Rallatro.SelfUpdate.????.exe"))
				File.Delete(fileName);

			// Удаляем устаревшие версии файлов агента обновления
			// Происходит, когда во время того сеанса обновлений не получилось заменить файл
			// На тех же самых файлах первым этапом при обновлении выполняется попытка их удаления.
			// Если это получилось, то при следующем обновлении файл заменяется как обычно.
			foreach (string fileName in Directory.GetFiles(updaterDirectory, "Rallatro.UpdateAgent.????.lersdelete"))
				File.Delete(fileName);
		}

		/// <summary>
		/// Выполняет загрузку файла установщика.
		/// </summary>
		/// <param name="updateSource">Источник обновления.</param>
		/// <param name="distribution">Описание файла установщика.</param>
		/// <param name="destFileName">Имя локального файла установщика.</param>
		private async Task Download(UpdateSource updateSource, UpdateDistributionEntry distribution, string destFileName)
		{
			try
			{
				// No progress callback is passed. A file that fails the checksum stays in the temp
				// folder until DeleteTemporaryFiles runs.
				await updateSource.DownloadFile(distribution.ProcessorArchitecture, distribution.Location, destFileName, null);
			}
			catch (Exception excp)
			{
				if (excp is IOException || excp is UnauthorizedAccessException || excp is UpdateException)
					throw new UpdateException("Не удалось загрузить установщик самобновления. " + excp.Message);
				// Other exception types are rethrown with their original stack.
				throw;
			}
			logger.Info("Установщик самообновления загружен из источника " + updateSource + " (" + distribution + ")");

			if (ChecksumVerifier.VerifyFile(destFileName, distribution.Checksum) == false)
				throw new UpdateException("Неверная контрольная сумма файла установщика самообновления.");
		}

		/// <summary>
		/// Запускает установщик для проведения обновления.
		/// </summary>
		/// <param name="installerFileName">Имя файла установщика.</param>
		/// <returns>Дескриптор процесса, созданного для файла установщика.</returns>
		private IntPtr RunInstaller(string installerFileName)
		{
			Win32Api.STARTUPINFO si = new Win32Api.STARTUPINFO();
			// CreateProcess requires cb to equal the structure size.
			si.cb = Marshal.SizeOf(si);
			
			// Quoted so a temp path containing spaces stays one argument.
			string cmdLine = "\"" + installerFileName + "\" /install /silent";

			Win32Api.PROCESS_INFORMATION pi;
			if (!Win32Api.CreateProcess(null, cmdLine, IntPtr.Zero, IntPtr.Zero, false, 0, IntPtr.Zero, null, ref si, out pi))
				throw new Win32Exception(Marshal.GetLastWin32Error());

			// Ресурс потока нам не нужен
			logger.Info("Запущен установщик самообновления.");
			// Two process handles result. The original is returned and the caller must close it.
			// The duplicate belongs to the watcher thread. The background thread does not keep the
			// service process alive.
			Win32Api.CloseHandle(pi.hThread);
			// Дублируем дескриптор процесса для потока, ожидающего завершения установщика.
			// Этот поток сам закрывает полученный дескриптор.
			IntPtr hProcess;
			if (!Win32Api.DuplicateHandle(
				Win32Api.GetCurrentProcess(), pi.hProcess, Win32Api.GetCurrentProcess(), out hProcess, 
				0, false, Win32Api.DuplicateOptions.DUPLICATE_SAME_ACCESS))
			{
				int error = Marshal.GetLastWin32Error();
				logger.Error($"Ошибка дублирования дескриптора процесса. Код ошибки: {error}");
				throw new Win32Exception(error);
			}
			new Thread(InstallerProcessWatchThreadStart) { IsBackground = true }.Start(hProcess);
			return pi.hProcess;
		}

		private void InstallerProcessWatchThreadStart(object param)
		{
			IntPtr hProcess = (IntPtr)param;
			try
			{
				// Бесконечное ожидание (INFINITE)
				uint result = Win32Api.WaitForSingleObject(hProcess, Win32Api.INFINITE);
				// Captured at once because later API calls overwrite the last error; it is used in
				// the WAIT_FAILED branch.
				int lastError = Marshal.GetLastWin32Error();
				
				switch (result)
				{
					// WAIT_OBJECT_0
					case Win32Api.WAIT_OBJECT_0:
						// The event is raised even when GetExitCodeProcess fails, with whatever
						// value exitCode then holds.
						int exitCode = -1;
						if (!Win32Api.GetExitCodeProcess(hProcess, out exitCode))
						{
							lastError = Marshal.GetLastWin32Error();
							logger.Error($"Ошибка получения кода выхода процесса установщика самообновления. Код ошибки: {lastError}");
						}
						// Raised on the watcher thread, not on the thread that called Install.
						this.OnInstallerTerminated((Rallatro.SelfUpdate.SelfUpdateExitCode)exitCode);
						break;
					
					// WAIT_FAILED
					case Win32Api.WAIT_FAILED:
						logger.Error($"Ошибка ожидания завершения процесса установщика самообновления. Код ошибки: {lastError}");
						break;
				}
			}
			finally
			{
				// Runs for every wait result, so the duplicate handle is always closed by this
				// thread.
				Win32Api.CloseHandle(hProcess);
			}
		}

		/// <summary>
		/// Возвращает значение, определяющее, корректна ли подпись указанного файла.
		/// </summary>
		/// <param name="fileName">Имя файла.</param>
		/// <param name="signature">Подпись.</param>
		/// <returns>True, если подпись корректна; иначе - false.</returns>
		private bool CheckFileSignature(string fileName, byte[] signature)
		{
			byte[] fileHash;
			using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				SHA1CryptoServiceProvider provider = new SHA1CryptoServiceProvider();
				fileHash = provider.ComputeHash(stream);
			}
			
			RSAPKCS1SignatureDeformatter verifier = new RSAPKCS1SignatureDeformatter(this.rsaProvider);
			verifier.SetHashAlgorithm("SHA1");
			return verifier.VerifySignature(fileHash, signature);
		}

		public event InstallerTerminatedHandler InstallerTerminated;
		private void OnInstallerTerminated(Rallatro.SelfUpdate.SelfUpdateExitCode exitCode)
		{
			if (InstallerTerminated != null)
				InstallerTerminated(exitCode);
		}
		
		public void Dispose()
		{
			// Releases only the RSA key. The watcher thread and the handle returned by Install are
			// unaffected.
			rsaProvider.Dispose();
		}

        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

		public delegate void InstallerTerminatedHandler(Rallatro.SelfUpdate.SelfUpdateExitCode exitCode);
	}
}
