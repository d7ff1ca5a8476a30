using Rallatro.Common;
using System;


namespace Rallatro.Core
{
    /// <summary>
    /// Исключения, связанные с обработкой данных опроса объекта учета.
    /// </summary>
    [Serializable]
    public class PollDataException : RallatroException
    {
        internal PollDataException(string message, PollManualStartResult result)
            : base(message)
        {
            Result = result;
        }

        /// <summary>
        /// Leaves Result null, so this case can be told apart from failures that carry a manual
        /// start result code.
        /// </summary>
        internal PollDataException(string message) : base(message)
        { 
        }

        /// <summary>
        /// Возвращает коды результатов запроса ручного опроса объекта учёта.
        /// </summary>
        public PollManualStartResult? Result { get; private set; }
    }
}
