/*
 * Wraps a server model that maps each supply system type to its default display units as a
 * read-only list of per-system editable objects, and turns that list back into a new model for
 * saving. The constructor rejects a model that is null at any level of nesting or that lacks any
 * system type other than None, then builds one wrapper per dictionary entry. Modification state is
 * kept by the per-system items and is only combined and reset here.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Rallatro.Core;
using Rallatro.Models;
using Rallatro.Utils;

namespace Rallatro.Administration
{
    public class SystemParametersDefaultDisplayUnits
    {
        public ReadOnlyCollection<DisplaySupplySystemTypeUnits> SystemsDefaultDisplayUnits { get; private set; }

        /// <summary>
        /// Builds a fresh model on every read, keyed by each item's SystemType; ToDictionary throws
        /// if two items report the same type.
        /// </summary>
        internal Models.SystemParametersDefaultDisplayUnits Model => new Models.SystemParametersDefaultDisplayUnits
        {
            SupplySystemsDefaultDisplayUnits = new Models.SupplySystemsDefaultDisplayUnits
            {
                SystemsDefaultDisplayUnits = SystemsDefaultDisplayUnits.ToDictionary(key => key.SystemType, value => value.Model)
            }
        };

        /// <summary>
        /// True when at least one system's units were changed; an empty list gives false.
        /// </summary>
        public bool IsModified => SystemsDefaultDisplayUnits.Any(x => x.IsModified);

        internal SystemParametersDefaultDisplayUnits(Models.SystemParametersDefaultDisplayUnits model)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            if (model.SupplySystemsDefaultDisplayUnits == null)
            {
                throw new ArgumentNullException(nameof(model.SupplySystemsDefaultDisplayUnits));
            }

            if (model.SupplySystemsDefaultDisplayUnits.SystemsDefaultDisplayUnits == null)
            {
                throw new ArgumentNullException(nameof(model.SupplySystemsDefaultDisplayUnits.SystemsDefaultDisplayUnits));
            }

            // Validated before any wrapper is built, so a model that fails the check never yields
            // a partly filled object.
            CheckAllSystemsPresent(model.SupplySystemsDefaultDisplayUnits.SystemsDefaultDisplayUnits);

            var supplySystemsDefaultDisplayUnits = new List<DisplaySupplySystemTypeUnits>();
            foreach (var modelValue in model.SupplySystemsDefaultDisplayUnits.SystemsDefaultDisplayUnits)
            {
                supplySystemsDefaultDisplayUnits.Add(new DisplaySupplySystemTypeUnits(modelValue.Key, modelValue.Value));
            }

            SystemsDefaultDisplayUnits = new ReadOnlyCollection<DisplaySupplySystemTypeUnits>(supplySystemsDefaultDisplayUnits);
        }

        private void CheckAllSystemsPresent(Dictionary<SystemType, Models.DisplaySupplySystemTypeUnits> systemsDefaultDisplayUnits)
        {
            // Every SystemType value except None must appear as a key; extra keys are not checked
            // and are wrapped like the rest.
            var allSystems = EnumUtils.GetValues<SystemType>()
                .Where(x => x != SystemType.None);

            foreach (var system in allSystems)
            {
                if (!systemsDefaultDisplayUnits.ContainsKey(system))
                {
                    // Thrown at the first missing system, naming it in the message.
                    throw new KeyNotFoundException($"Параметр {system} не найден в словаре.");
                }
            }
        }

        internal void SetUnmodified()
        {
            foreach (var item in SystemsDefaultDisplayUnits)
            {
                item.SetUnmodified();
            }
        }
    }
}
