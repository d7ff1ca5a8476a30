/*
 * Wraps the consumption threshold models of one supply system in BadValuesThreshold objects. The
 * system counts as modified when any of those wrappers was written.
 */
namespace Rallatro.Administration
{
    using System;
    using Rallatro.Data;
    using System.Linq;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Пороговые значения параметров систем теплоснабжения, водоснабжения и газоснабжения
    /// </summary>
    public class SupplySystemBadValuesThreshold
    {
        /// <summary>
        /// Пороговые значения потребленных ресурсов, тепловой энергии, объема теплоносителя
        /// </summary>
        public ReadOnlyCollection<BadValuesThreshold> ConsumptionBadValuesThresholds { get; private set; }


        public virtual bool IsModified => this.ConsumptionBadValuesThresholds.Any(x => x.IsModified);

        internal SupplySystemBadValuesThreshold()
        {
        }

        internal SupplySystemBadValuesThreshold(Models.SupplySystemBadValuesThreshold model) : this()
        {
            if (model == null) throw new ArgumentNullException("model");
            if (model.ConsumptionBadValuesThresholds == null) throw new ArgumentNullException("ConsumptionBadValuesThresholds");
            // ToList creates the wrappers once and the read-only collection holds that list, so a
            // flag set on a wrapper persists instead of being lost to a re-run Select.
            this.ConsumptionBadValuesThresholds = new System.Collections.ObjectModel.ReadOnlyCollection<BadValuesThreshold>(
                 model.ConsumptionBadValuesThresholds
                    .Select(x => new BadValuesThreshold(x))
                    .ToList()
                   );
        }

        /// <summary>
        /// Virtual so that the electricity subclass can also reset its quality thresholds; here it
        /// clears the flag of each consumption wrapper.
        /// </summary>
        internal virtual void SetUnmodified()
        {
            foreach (var x in this.ConsumptionBadValuesThresholds)
            {
                x.SetUnmodified();
            }
        }
    }
}
