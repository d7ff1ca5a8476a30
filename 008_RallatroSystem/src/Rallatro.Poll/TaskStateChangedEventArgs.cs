using System;
using Rallatro.Interop;

namespace Rallatro.Poll
{
    /// <summary>
    /// Содержит информацию о том, что состояние задания опроса изменилось
    /// </summary>
    public class TaskStateChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Параметры уведомления от сервера
        /// </summary>
        public PollTaskStateChangedNotifyParams NotifyData { get; set; }
    }
}
