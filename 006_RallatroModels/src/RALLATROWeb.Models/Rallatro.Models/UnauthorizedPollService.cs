/*
 * Identifies a poll service that is not authorized, by its GUID and title, along with its online
 * parameters.
 */
using System;

namespace Rallatro.Models
{
    public class UnauthorizedPollService
    {
        public Guid Id { get; set; }

        public string Title { get; set; }

        public PollServiceOnlineParameters OnlineParameters { get; set; }
    }
}
