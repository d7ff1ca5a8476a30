using System;

namespace Rallatro.Data
{
    /// <summary>
    /// One recorded value of a configuration parameter at one time.
    /// </summary>
    public class DeviceConfigRecord
    {
        /// <summary>
        /// Получает время регистрации параметра.
        /// </summary>
        public DateTime DateTime { get; private set; }

        /// <summary>
        /// Получает параметр, которому эта запись принадлежит. 
        /// </summary>
        public DeviceConfigParam Param { get; private set; }

        /// <summary>
        /// Получает значение параметра.
        /// </summary>
        public string Value { get; private set; }
                
        internal DeviceConfigRecord(DateTime dateTime, DeviceConfigParam param, string value)
        {
            // Param and value are required. An empty string is still accepted as a value.
            if(param == null)
                throw new ArgumentNullException(nameof(param));
            if(value == null)
                throw new ArgumentNullException(nameof(value));
            DateTime = dateTime;
            Param = param;
            Value = value;
        }
    }
}
