/*
 * Request to run a GSM modem command on a port, with AT command settings that are checked by
 * validation attributes.
 */
using System.ComponentModel.DataAnnotations;

namespace Rallatro.Interop
{
    public class ExecuteGsmModemCommandRequestParameters
    {
        public int PortId { get; set; }

        public GsmModemCommand Command { get; set; }

        public AtCommandSettings CommandSettings { get; set; }
    }

    public class AtCommandSettings
    {
        [Required(AllowEmptyStrings = false)]
        public string Text { get; set; }

        /// <summary>
        /// Validation accepts values from 1 to 240 inclusive, so the unset default of 0 fails.
        /// </summary>
        [Range(1, 240)]
        public int Timeout { get; set; }
    }
}
