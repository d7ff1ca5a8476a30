/*
 * Extends the consumption thresholds of a supply system with a second list of wrappers for
 * electricity quality thresholds. Modification tracking and reset cover both lists.
 */
namespace Rallatro.Administration
{
    using System;
    using Rallatro.Data;
    using System.Linq;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Пороговые значения параметров системы Электричество
    /// </summary>
    public class ElectricityBadValuesThreshold : SupplySystemBadValuesThreshold
    {
        /// <summary>
        /// Пороговые значения показателей качества электричества
        /// </summary>
        public ReadOnlyObservableCollection<BadValuesThreshold> ElectricityQualityBadValuesThresholds { get; private set; }


        /// <summary>
        /// True when any consumption or quality threshold was written since the last reset.
        /// </summary>
        public override bool IsModified => base.IsModified || ElectricityQualityBadValuesThresholds.Any(x => x.IsModified);

        internal ElectricityBadValuesThreshold(Models.ElectricityBadValuesThreshold model) : base(model)
        {
            // The base constructor runs first and already throws on a null model, so only the
            // quality array needs checking here.
            if (model.ElectricityQualityBadValuesThresholds == null) throw new ArgumentNullException("ElectricityQualityBadValuesThresholds");
            // The ObservableCollection copies the wrappers once, so the same instances keep their
            // flags between reads.
            ElectricityQualityBadValuesThresholds = new ReadOnlyObservableCollection<BadValuesThreshold>(
                new ObservableCollection<BadValuesThreshold>(model.ElectricityQualityBadValuesThresholds
                    .Select(x => new BadValuesThreshold(x))
                    ));
        }

        internal override void SetUnmodified()
        {
            base.SetUnmodified();
            foreach (var x in this.ElectricityQualityBadValuesThresholds)
            {
                x.SetUnmodified();
            }
        }

    }
}
