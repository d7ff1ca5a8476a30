/*
 * Describes one modem command: its text, termination type, delay before sending, timeout, and
 * lists of good and bad answers, for a given modem model.
 */
using Rallatro.Poll;

namespace Rallatro.Interop;

public class ModemCommandType
{
    public ModemCommand CommandType { get; set; }

    public string? Text { get; set; }

    public CommandTerminationType TerminationType { get; set; }

    public int DelayBefore { get; set; }

    public int Timeout { get; set; }

    public string[]? BadAnswerList { get; set; }

    public string[]? GoodAnswerList { get; set; }

    public string? Comment { get; set; }

    public ModemModel ModemModel { get; set; }
    /// <summary>
    /// Displays the command as its enum name.
    /// </summary>
    public override string ToString() => CommandType.ToString();
}
