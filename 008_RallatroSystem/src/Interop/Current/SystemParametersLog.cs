using System;
using Rallatro.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Represents the parameters of log. Parameters are comtains 
    /// storage period for information for individual categories.
    /// </summary>
    [RallatroSerializable]
    public class SystemParametersLog
    {
        public Boolean LogDebugMessages;
        /// <summary>
        /// The poll log keeps 30 and the other logs 90. Int16 caps these at 32767.
        /// </summary>
        public Int16 PollLogStorageTime = 30;
        public Int16 SystemLogStorageTime = 90;
        public Int16 UserSessionLogStorageTime = 90;
        public Int16 AccountLogStorageTime = 90;
        public Int16 EmailLogStorageTime = 90;
    }
}
