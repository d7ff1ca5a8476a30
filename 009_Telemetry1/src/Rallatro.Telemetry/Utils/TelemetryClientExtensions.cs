/*
 * Fills a TelemetryContext with the caller's token and component identity, plus device and
 * location facts read from the runtime and the fingerprint provider.
 */
using System;
using Rallatro.Fingerprints;
using Rallatro.Telemetry.Data;
using System.Timers;
using System.Runtime.InteropServices;
using System.Globalization;

namespace Rallatro.Telemetry.Utils
{
    public static class TelemetryClientExtensions
    {        
        public static void Initialize(this TelemetryContext context, string token, string componentName, string componentId, string componentVersion)
        {
            // The fingerprint comes from the provider's factory; if it returns null, the device id
            // is left unchanged.
            byte[] fingerprint = FingerprintFactoryProvider.Get().Get();

            context.Token = token;
            context.Component.Name = componentName;
            context.Component.Id = componentId;
            context.Component.Version = componentVersion;
            if (fingerprint != null)
                context.Device.Id = Convert.ToBase64String(fingerprint);
            context.Device.OperatingSystem = RuntimeInformation.OSDescription + " (" + Environment.OSVersion.VersionString + ")";
            // InstalledUICulture is the language the OS was installed with, not the user's current
            // UI culture, e.g. English gives "en".
            context.Device.Language = CultureInfo.InstalledUICulture.TwoLetterISOLanguageName;
            context.Device.OsArchitecture = RuntimeInformation.OSArchitecture.ToString();
            // Uses the zone's standard-time name, which stays the same during daylight saving
            // time.
            context.Location.TimeZone = TimeZoneInfo.Local.StandardName;
        }
    }
}
