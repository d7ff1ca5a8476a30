/*
 * Warning attached to an update check result, holding a version, a message text and a help link.
 */
namespace Rallatro.Models.Update
{
    public class WarnMessage
    {
        public string Version;
        public string Message;
        public string HelpLink;
    }
}
