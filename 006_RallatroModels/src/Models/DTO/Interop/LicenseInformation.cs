/*
 * License details: type, number, expiry, subscription and activation dates, owner, and licensed
 * versus used counts for nodes and communal polls.
 */
using Rallatro.Activation;
using System;
using System.Text.Json.Serialization;

namespace Rallatro.Interop
{
    public class LicenseInformation
    {
        public RallatroLicenseType LicenseType { get; set; }

        public string LicenseNumber { get; set; }

        /// <summary>
        /// Licensed node count; NodeUsed holds the number in use.
        /// </summary>
        public int NodeLicenseCount { get; set; }

        public int CommunalPollLicenseCount { get; set; }

        public DateTime ExpireDate { get; set; }

        /// <summary>
        /// Дата окончания подписки.
        /// </summary>
        public DateTime SubscriptionExpireDate { get; set; }

        public DateTime ActivationDate { get; set; }

        public int NodeUsed { get; set; }

        public int CommunalPollUsed { get; set; }

        public string Owner { get; set; }

        /// <summary>
        /// Empty constructor, so every property keeps its default until set.
        /// </summary>
        public LicenseInformation()
        {
        }
    }
}
