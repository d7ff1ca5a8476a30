/*
 * Holds interface settings: which supply systems are offered, switches for communal data, the
 * holiday skin and per-user table settings, and site branding such as title, description, logo
 * files and admin contacts.
 */
using System.Collections.Generic;
using Rallatro.Core;
using Rallatro.Models.Annotations;

namespace Rallatro.Models
{
    [DocIgnore]
    public class SystemParametersGui
    {
        /// <summary>
        /// Systems is a single SystemType value, while EnabledSystems is a collection of SystemType
        /// values; both are kept side by side.
        /// </summary>
        public SystemType Systems { get; set; }

        public ICollection<SystemType> EnabledSystems { get; set; }

        public bool EnableCommunal { get; set; }

        public bool EnableHolidaySkin { get; set; }

        public bool EnableDataTableUserSetting { get; set; }

        public string SiteTitle { get; set; }

        public string SiteDescription { get; set; }

        public string LogoFileName { get; set; }

        public string LoginLogoFileName { get; set; }

        public string AdminContacts { get; set; }

        public bool UseTerritoryToSearchGeoLocation { get; set; }
    }
}
