/*
 * Holds settings for copying cold water and outdoor temperature data from other measure points;
 * every setter raises IsModified, even when the value is unchanged, and only SetUnmodified clears
 * it.
 */
using JetBrains.Annotations;

namespace Rallatro.Core
{
    public class DataCopySettings
    {
        internal bool IsModified { get; private set; }

        internal void SetUnmodified() => IsModified = false;

        public int? ColdWaterMeasurePointId
        {
            get => coldWaterMeasurePointId;
            set
            {
                coldWaterMeasurePointId = value;
                IsModified = true;
            }
        }
        private int? coldWaterMeasurePointId;

        public bool CopyOutdoorTemperature
        {
            get => _copyOutdoorTemperature;
            set
            {
                _copyOutdoorTemperature = value;
                IsModified = true;
            }
        }
        private bool _copyOutdoorTemperature;

        public int? OutdoorMeasurePointId
        {
            get => outdoorMeasurePointId;
            set
            {
                outdoorMeasurePointId = value;
                // A non-null ID also turns outdoor copying on, but null leaves
                // CopyOutdoorTemperature as it was, so clearing the ID does not switch copying
                // off.
                if (value != null)
                    _copyOutdoorTemperature = true;
                IsModified = true;
            }
        }
        private int? outdoorMeasurePointId;
    }
}
