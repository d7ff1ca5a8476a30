/*
 * Sends each message to any ReceiveMessage subscribers, synchronously on the calling thread. It
 * also writes the message to an NLog logger, at Info level for LogMessage and Error level for
 * LogError.
 */
namespace Rallatro.Tools.DatabaseRestore
{
	internal class SignalLogger
	{
        static readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();

        internal static event ReceiveMessageEventHandler ReceiveMessage;
		internal delegate void ReceiveMessageEventHandler(string message);

		internal static void LogMessage(string message)
		{
            if (ReceiveMessage != null)
                ReceiveMessage(message);
            _logger.Info(message);
		}

		internal static void LogError(string message)
		{
			if (ReceiveMessage != null)
				ReceiveMessage(message);
            _logger.Error(message);
		}
	}
}
