using System.ComponentModel;

namespace Rallatro.Common
{    
    /// <summary>
    /// Состояние задачи опроса
    /// </summary>
    public enum PollTaskState :byte
    {
        /// <summary>
        /// Ready is 0, so a default-initialized state reads as queued.
        /// </summary>
        [Description("Ожидание очереди")]
        Ready = 0,           //В очереди
        [Description("Выполняется")]
        Executing = 1,       //Выполняется
        [Description("Останавливается")]
        Stopping = 2
    }
}
