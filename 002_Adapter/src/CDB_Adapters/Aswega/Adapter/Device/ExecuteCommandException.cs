using System;

namespace Rallatro.Plugins.AswegaAdapter
{
    /// <summary>
    /// Ошибка выполнения команды прибора.
    /// </summary>
    public class ExecuteCommandException : Exception
    {
        /// <summary>
        /// Ответ прибора на команду.
        /// </summary>
        public string DeviceResponse { get; }

        internal ExecuteCommandException(string message, string deviceResponse)
            : base(message)
        {
            DeviceResponse = deviceResponse;
        }
    }
}
