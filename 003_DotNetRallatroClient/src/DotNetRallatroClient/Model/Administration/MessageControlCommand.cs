/*
 * Two explicitly numbered queue commands, ForceSend as 0 and CancelSend as 1.
 */
namespace Rallatro.Administration
{
    public enum MessageControlCommand
    {
        ForceSend = 0,
        CancelSend = 1
    }
}
