using Rallatro.Models;

namespace Rallatro.Interop;

public class NewNotificationParameters
{
    /// <summary>
    /// Qualified as Models.Notification to take the type from Rallatro.Models. These are public
    /// fields.
    /// </summary>
    public Models.Notification? Notification;

    /// <summary>
    ///     Указывает, стоит ли показывать оповещение во всплывающем окне
    /// </summary>
    public bool ShowPopup;
}
