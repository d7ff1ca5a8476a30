using System.ComponentModel;

namespace Rallatro.Poll
{
    /// <summary>
    /// Используемый протокол связи.
    /// </summary>
    public enum GsmProtocol : byte
    {
        /// <summary>
        /// Определяется модемом.
        /// </summary>
        [Description("Определяется модемом")] 
        ModemDefined = 0,

        /// <summary>
        /// V32.
        /// </summary>
        [Description("v32")]
        v32 = 1,

        /// <summary>
        /// V110.
        /// </summary>
        [Description("v110")]
        v110 = 2,

        /// <summary>
        /// Авто.
        /// </summary>
        [Description("Авто")]
        Auto = 3
    }
}
