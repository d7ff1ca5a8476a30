/*
 * Holds the bad-value thresholds of every supply system, keyed by system type, and turns them back
 * into a new model object on request. The constructor walks SystemTypeDescriptor.List and builds
 * an ElectricityBadValuesThreshold for electricity and a plain SupplySystemBadValuesThreshold for
 * each other system. The Model getter walks the same list in the same way. The aggregate
 * IsModified and SetUnmodified fan out to the per-system objects.
 */
namespace Rallatro.Administration
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Rallatro.Core;
    using Rallatro.Data;

    public class SystemParametersBadValuesThresholds
    {

        internal Models.SystemParametersBadValuesThresholds Model
        {
            get
            {
                // Each read builds a new model, but its arrays hold the same threshold model
                // objects that the wrappers edit, so values set through the wrappers appear in it.
                var ret = new Models.SystemParametersBadValuesThresholds()
                {
                    SystemsBadValuesThresholds = new Models.SystemsBadValuesThresholds(),
                };
                foreach (var x in SystemTypeDescriptor.List.Select(x => x.System))
                {
                    if (x == SystemType.Electricity)
                    {
                        // Electricity gets its own model type so that its quality thresholds
                        // travel along with the consumption ones.
                        ret.SystemsBadValuesThresholds.Set(x, GetElectricityBadValuesThreshold());
                    }
                    else
                    {
                        ret.SystemsBadValuesThresholds.Set(x, GetSystemBadValuesThreshold(x));
                    }
                }
                return ret;
            }
        }
        private Models.SupplySystemBadValuesThreshold GetSystemBadValuesThreshold(SystemType systemType)
        {
            // The lookup needs the dictionary to hold an entry for this type; the constructor adds
            // one for each descriptor from the same list.
            return new Models.SupplySystemBadValuesThreshold()
            {
                ConsumptionBadValuesThresholds = this.BadValuesThresholds[systemType]
                .ConsumptionBadValuesThresholds
                .Select(y => y.Model).ToArray(),

                SystemType = systemType,
            };
        }


        private Models.ElectricityBadValuesThreshold GetElectricityBadValuesThreshold()
        {
            // The cast is needed because the quality list exists only on the electricity subclass,
            // which the constructor stores under this key.
            return new Models.ElectricityBadValuesThreshold()
            {
                ConsumptionBadValuesThresholds = this.BadValuesThresholds[SystemType.Electricity]
                .ConsumptionBadValuesThresholds
                .Select(y => y.Model).ToArray(),
                ElectricityQualityBadValuesThresholds = ((ElectricityBadValuesThreshold)this.BadValuesThresholds[SystemType.Electricity]).ElectricityQualityBadValuesThresholds.Select(y => y.Model).ToArray(),
                SystemType = SystemType.Electricity,
            };
        }


        public bool IsModified => BadValuesThresholds.Any(x => x.Value.IsModified);

        public ReadOnlyDictionary<SystemType, SupplySystemBadValuesThreshold> BadValuesThresholds { get; private set; }



        public SystemParametersBadValuesThresholds(Models.SystemParametersBadValuesThresholds model)
        {
            if (model == null) throw new ArgumentNullException("model");
            if (model.SystemsBadValuesThresholds == null) throw new ArgumentNullException("SystemsBadValuesThresholds");
            var dict = new Dictionary<SystemType, SupplySystemBadValuesThreshold>();
            foreach (var x in SystemTypeDescriptor.List)
            {
                SupplySystemBadValuesThreshold v;
                if (x.System == SystemType.Electricity)
                {
                    // Electricity is read from its dedicated property rather than through Get,
                    // because this constructor takes the electricity model type.
                    v = new ElectricityBadValuesThreshold(model.SystemsBadValuesThresholds.ElectricityBadValuesThreshold);
                }
                else
                {
                    v = new SupplySystemBadValuesThreshold(model.SystemsBadValuesThresholds.Get(x.System));
                }

                // Add throws if the descriptor list names the same system twice.
                dict.Add(x.System, v);
            }
            BadValuesThresholds = new ReadOnlyDictionary<SystemType, SupplySystemBadValuesThreshold>(dict);


        }

        internal void SetUnmodified()
        {
            foreach (var x in BadValuesThresholds.Values)
            {
                x.SetUnmodified();
            }
        }
    }

}
