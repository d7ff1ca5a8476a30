/*
 * Editable wrapper for interface settings that also raises PropertyChanged, so a bound view
 * updates after each edit. Setters write the model first and then call SetModified, which marks
 * the section changed and notifies with the property name, so handlers read the new value. A
 * missing model is replaced by a default one that enables all the listed system kinds.
 */
using System.ComponentModel;

using Rallatro.Core;
using Rallatro.Models;

namespace Rallatro.Administration
{
    public class SystemParametersGui : INotifyPropertyChanged
    {
        internal Models.SystemParametersGui Model { get; private set; }

        internal bool IsModified { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// A flag combination of system types; for example, Heat | Gas enables just those two.
        /// </summary>
        public SystemType Systems
        {
            get => Model.Systems;

            set
            {
                Model.Systems = value;
                SetModified(nameof(Systems));
            }
        }

        public bool EnableCommunal
        {
            get => Model.EnableCommunal;

            set
            {
                Model.EnableCommunal = value;
                SetModified(nameof(EnableCommunal));
            }
        }

        public bool EnableDataTableUserSetting
        {
            get => Model.EnableDataTableUserSetting;

            set
            {
                Model.EnableDataTableUserSetting = value;
                SetModified(nameof(EnableDataTableUserSetting));
            }
        }

        public bool UseTerritoryToSearchGeoLocation
        {
            get => Model.UseTerritoryToSearchGeoLocation;

            set
            {
                Model.UseTerritoryToSearchGeoLocation = value;
                SetModified(nameof(UseTerritoryToSearchGeoLocation));
            }
        }

        internal SystemParametersGui(Models.SystemParametersGui guiParams)
        {
            Model = guiParams;

            // A null model is accepted here rather than rejected, unlike in sibling sections, and
            // replaced with defaults in which only Systems is set.
            if (Model == null)
            {
                Model = new Models.SystemParametersGui
                {
                    Systems = SystemType.Heat | SystemType.HotWater | SystemType.ColdWater | SystemType.Steam | SystemType.Gas | SystemType.Electricity | SystemType.Sewage | SystemType.Control
                };
            }
        }

        private void SetModified(string propertyName)
        {
            IsModified = true;
            // Raised even when the assigned value equals the old one.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        internal void SetUnmodified()
        {
            IsModified = false;
        }
    }
}
