/*
 * Active user session: the session and account identifiers, the login and display name, the IP
 * address, the start and last-activity times, an inactivity timeout and the application name.
 */
using System;
using Rallatro.Core;

namespace Rallatro.Models
{
    public class UserSession : IUniqueObject
    {
        public int Id { get; set; }
        public int AccountId { get; set; }
        public string AccountLogin { get; set; }
        public string AccountDisplayName { get; set; }
        public string IpAddress { get; set; }
        public DateTime StartDateTime { get; set; }
        public DateTime LastActivity { get; set; }
        public int InactivityTimeout { get; set; }
        public string Application { get; set; }
    }
}
