/*
 * Holds a product title and version. The build number is derived from the version and shown by
 * ToString.
 */
using System;

namespace Rallatro
{
    /// <summary>
    /// Содержит информацию о версии.
    /// </summary>
    [Serializable]
    public class VersionInformation
    {
        public string Title { get; private set; }
        public Version Version { get; private set; }

        /// <summary>
        /// Derived from Version on every read through GetRallatroBuildNumber, then cast to int.
        /// </summary>
        public int BuildNumber => (int)Version.GetRallatroBuildNumber();

        internal VersionInformation(string title, Version version)
        {
            if (version == null) { throw new ArgumentNullException("version"); }

            Title = title ?? throw new ArgumentNullException("title");
            Version = version;
        }

        public override string ToString()
        {
            // For example, the title "Server" with build 512 gives "Server (сборка 512)".
            return $"{Title} (сборка {BuildNumber})";
        }
    }
}
