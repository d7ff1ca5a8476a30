using System;
using System.IO;

namespace Rallatro.Tools.ModemTune
{
	/// <summary>
	/// Протокол настройки модема: пишет сообщения в файл протокола и передает их программе
	/// (на консоль в режиме /auto, в окно протокола в главном окне).
	/// </summary>
	internal static class AppLogger
	{
		/// <summary> Делегат метода, который показывает сообщение протокола. </summary>
		public delegate void LogMessageDelegate(string message);

		private static readonly object lockObject = new object();
		private static string logFileName;
		private static LogMessageDelegate logMessage;

		/// <summary> Задает файл протокола и метод, который показывает сообщения. </summary>
		public static void Initialize(string fileName, LogMessageDelegate logMessageDelegate)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(fileName));
			logFileName = fileName;
			logMessage = logMessageDelegate;
		}

		/// <summary> Пишет сообщение в протокол. </summary>
		public static void LogMessage(string message)
		{
			Write(message, message);
		}

		/// <summary> Пишет сообщение об ошибке в протокол. </summary>
		public static void LogError(string message)
		{
			Write("Ошибка: " + message, "ОШИБКА: " + message);
		}

		private static void Write(string text, string fileText)
		{
			lock (lockObject)
			{
				if (logFileName != null)
					File.AppendAllText(logFileName, string.Format("{0:yyyy-MM-dd HH:mm:ss.fff}\t{1}{2}", DateTime.Now, fileText, Environment.NewLine));
			}

			if (logMessage != null)
				logMessage(text);
		}
	}
}
