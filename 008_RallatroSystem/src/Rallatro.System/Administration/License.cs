using System;
using Rallatro.Activation;
using Rallatro.Http.Api;
using Rallatro.Models;

namespace Rallatro.Administration
{
    /// <summary>
    /// Предоставляет доступ к сведениям о лицензиях системы.
    /// </summary>
    public class License : ServerObject
    {
        /// <summary>
        /// Тип лицензии.
        /// </summary>
        public RallatroLicenseType LicenseType { get; private set; }

        /// <summary>
        /// Возвращает или задает признак того, что сервер активирован.
        /// </summary>
        public bool IsActivated => LicenseType != RallatroLicenseType.None;

        /// <summary>
        /// Возвращает или задает серийный номер лицензии.
        /// </summary>
        public string LicenseNumber { get; private set; }

        /// <summary>
        /// Количество узлов.
        /// </summary>
        public int NodeLicenseCount { get; private set; }

        /// <summary>
        /// Количество мест в системе совместного опроса.
        /// </summary>
        public int CommunalPollLicenseCount { get; private set; }
        
        /// <summary>
        /// Количество использованных узлов.
        /// </summary>
        public int NodeLicenseUsed { get; private set; }
        
        /// <summary>
        /// Количество занятых мест в системе совместного опроса.
        /// </summary>
        public int CommunalPollLicenseUsed { get; private set; }

        /// <summary>
        /// Дата окончания действия лицензии.
        /// </summary>
        public DateTime ExpireDate { get; private set; }

        /// <summary>
        /// Дата окончания действия подписки для приложений App Store/Google Play.
        /// </summary>
        public DateTime SubscriptionExpireDate { get; private set; }

        /// <summary>
        /// Дата активации лицензии.
        /// </summary>
        public DateTime ActivationDate { get; private set; }
        
        /// <summary>
        /// Владелец лицензии.
        /// </summary>
        public string Owner { get; private set; }

        /// <summary>
        /// Only licenseType and licenseNumber are validated. Counts, dates and owner are stored as
        /// given, so owner may be null and a used count may exceed its limit.
        /// </summary>
        internal License(RallatroLicenseType licenseType, string licenseNumber, int nodeLicenseCount,
            int communalPollLicenseCount,
            int nodeLicenseUsed, int communalPollLicenseUsed,
            DateTime expireDate, DateTime subscriptionExpireDate, DateTime activationDate, string owner,
            RallatroServer server) :
            base(server)
        {
            // Any value outside these five, None included, is rejected. LicenseType is set nowhere
            // else, so IsActivated is always true for an instance built here.
            if (!(licenseType == RallatroLicenseType.Personal || licenseType == RallatroLicenseType.Trial ||
                  licenseType == RallatroLicenseType.Commercial || licenseType == RallatroLicenseType.AppStore ||
                  licenseType == RallatroLicenseType.GooglePlay))
                throw new ArgumentOutOfRangeException(nameof(licenseType));

            if (licenseNumber == null)
                throw new ArgumentNullException(nameof(licenseNumber));

            LicenseType = licenseType;
            LicenseNumber = licenseNumber;
            NodeLicenseCount = nodeLicenseCount;
            CommunalPollLicenseCount = communalPollLicenseCount;
            NodeLicenseUsed = nodeLicenseUsed;
            CommunalPollLicenseUsed = communalPollLicenseUsed;
            ExpireDate = expireDate;
            SubscriptionExpireDate = subscriptionExpireDate;
            ActivationDate = activationDate;
            Owner = owner;
        }

        /// <summary>
        /// DateTime.MinValue stands for a license with no expiry date, which never expires.
        /// </summary>
        public bool IsExpired()
        {
            if (ExpireDate == DateTime.MinValue)
                return false;

            // Only local calendar dates are compared, so a license counts as expired for the whole
            // of its last day. An ExpireDate of today at 23:59 already returns true.
            return ExpireDate.Date <= DateTime.Today;
        }
    }
}
