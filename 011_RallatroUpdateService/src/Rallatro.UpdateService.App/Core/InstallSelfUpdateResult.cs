using System;

namespace Rallatro.UpdateService
{
	/// <summary>
	/// Представляет результат установки самообновления.
	/// </summary>
	internal class InstallSelfUpdateResult : UpdateEngineResult
	{
		/// <summary>
		/// Дескриптор процесса установки.
		/// </summary>
		public IntPtr ProcessHandle { get; private set; }

		/// <summary>
		/// Инициализирует экземпляр класса <see cref="InstallSelfUpdateResult"/>.
		/// </summary>
		public InstallSelfUpdateResult(IntPtr processHandle)
			: base(UpdateEngineErrorCode.Success, "")
		{
			// A successful result always has an empty message. The error constructor leaves
			// ProcessHandle as IntPtr.Zero.
			ProcessHandle = processHandle;
		}

		/// <summary>
		/// Инициализирует экземпляр класса <see cref="InstallSelfUpdateResult"/>.
		/// </summary>
		public InstallSelfUpdateResult(UpdateEngineErrorCode errorCode, string errorMessage)
			: base(errorCode, errorMessage)
		{
		}
	}
}
