/*
 * Pairs a database script's positive build number with the distribution entry that holds the
 * script. ToString shows the build.
 */
using System;

namespace Rallatro.UpdateService.Core
{
    internal class UpdateScriptInformation
    {
        public int Build { get; private set; }

        public UpdateDistributionEntry Distribution { get; private set; }

        public UpdateScriptInformation(int build, UpdateDistributionEntry distribution)
        {
            // Zero and negative builds throw before any property is set.
            if (build <= 0)
                throw new ArgumentException("Номер сборки задан неверно.", "build");
            this.Build = build;

            if (distribution == null)
                throw new ArgumentNullException("distribution");
            this.Distribution = distribution;
        }

        public override string ToString()
        {
            return String.Format("Сборка {0}", this.Build);
        }
    }
}
