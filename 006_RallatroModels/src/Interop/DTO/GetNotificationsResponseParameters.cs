/*
 * Response that pairs account notifications with incidents as two separate arrays.
 */
using Rallatro.Models;

namespace Rallatro.Interop
{
    public class GetNotificationsResponseParameters
    {
        public AccountNotification[] Notifications;
        public Incident[] Incidents;
    }
}
