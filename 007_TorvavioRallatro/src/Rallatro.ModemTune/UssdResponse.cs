/*
 * Parses a modem's +CUSD result line into a status and a message. Parse returns null while no such
 * line is present, which UssdRequest relies on to keep buffering.
 */
using System;
using System.Text.RegularExpressions;

namespace Rallatro.Tools.ModemTune
{
    /// <summary>
    /// Order matters: Parse casts the m digit 0 to 5 directly, so 2 becomes
    /// NotifyOfUnsupportedCommand.
    /// </summary>
    public enum UssdStatus
    { 
        NoInteractionWithSubscriber,
        InteractionWithSubscriber,
        NotifyOfUnsupportedCommand,
        OtherTreatAsError,
        OperationCompleted,
        OperationWithPendingRequest
    }

    class UssdResponse
    {
        public UssdStatus Status { get; private set; }
        
        public String Message { get; private set; }

        public static UssdResponse Parse(String text)
        {
            if ( text == null)
                throw new ArgumentNullException("text");

            UssdResponse response = null;
            // +CUSD: 5<CR><LF>
            // +CUSD: <m>[,<str>,<dcs>]<CR><LF>
            Regex regex = new Regex( @"^\+CUSD:\s+(?<m>[0-5])(,(?<str>.*),(?<dsc>\d+))?\r?$", RegexOptions.Multiline );
            // Multiline lets ^ and $ match at each line in the buffer, and \r? takes the CR before
            // LF. Example: +CUSD: 0,"Balance 5,00",15 gives m 0 and str "Balance 5,00" with the
            // quotes kept, because greedy .* runs to the last comma before the digits.
            Match match = regex.Match( text );
            if (match.Success)
            {
                response = new UssdResponse();
                response.Status = (UssdStatus)Int32.Parse(match.Groups["m"].Value);
                // Groups.Count counts all groups of the pattern, so Message is assigned on every
                // match, including when no text part matched.
                if(match.Groups.Count>1)
                    response.Message = match.Groups["str"].Value;
            }
            return response;
        }
    }
}
