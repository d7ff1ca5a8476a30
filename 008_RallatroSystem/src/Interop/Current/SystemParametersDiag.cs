using Rallatro.Serialization;

namespace Rallatro.Interop
{
    [RallatroSerializable]
    public class SystemParametersDiag
    {
        /// <summary>
        /// Gets or sets a flag indicating whether system has to control a provided data
        /// for incidents.
        /// </summary>
        public bool DiagEnabled = true;

        /// <summary>
        /// Gets or sets a flag indicating whether system has to search for incidents in 
        /// archives of daily data.
        /// </summary>
        public bool DiagDayDataEnabled = true;

        /// <summary>
        /// Gets or sets a flag indicating whether system has to search for incidents in 
        /// archives of hourly data.
        /// </summary>
        public bool DiagHourDataEnabled = true;

        /// <summary>
        /// Gets or sets a flag indicating whether system has to search for incidents in 
        /// archives of current data.
        /// </summary>
        public bool DiagCurrentDataEnabled = true;
    }
}
