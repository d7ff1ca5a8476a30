/*
 * Connection details held in PollService.OnlineParameters: an IP address and the date and time of
 * the connection.
 */
using System;

namespace Rallatro.Models
{
    [Rallatro.Models.Annotations.DocIgnore]
    public class PollServiceOnlineParameters
    {
        public string IpAddress
        {
            get;
            set;
        }

        public DateTime ConnectedDate
        {
            get;
            set;
        }
    }
}
