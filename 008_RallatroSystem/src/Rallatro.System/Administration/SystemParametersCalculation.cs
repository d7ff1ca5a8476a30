namespace Rallatro.Administration
{
    using Rallatro.Common;
    using Rallatro.Models;
    using System;

    /// <summary>
    /// Параметры расчета и хранения расчетных значений
    /// </summary>
    public class SystemParametersCalculation
    {
        internal Rallatro.Models.SystemParametersCalculation Model { get; private set; }

        public bool IsModified { get; private set; }

        /// <summary>
        /// Wraps the given model by reference; the property setters write into it.
        /// </summary>
        internal SystemParametersCalculation(Rallatro.Models.SystemParametersCalculation calcAndStorageParametersModel)
        {
            if (calcAndStorageParametersModel == null) throw new ArgumentNullException(nameof(calcAndStorageParametersModel));
            this.Model = calcAndStorageParametersModel;
        }

        /// <summary>
        /// Starts from a new default model that is not linked to any loaded settings.
        /// </summary>
        public SystemParametersCalculation()
        {
            this.Model = new Models.SystemParametersCalculation();
        }

        /// <summary>
        /// Давление воды в подающем трубопроводе тепловой сети за пределами зоны действия насосных станций
        /// </summary>
        public Byte DefaultSupplyPressure
        {
            // A byte, so only whole values from 0 to 255 can be stored.
            get => this.Model.DefaultSupplyPressure;
            set
            {
                // Every setter in this class marks the section modified before writing, even when
                // the value is the same.
                this.SetModified();
                this.Model.DefaultSupplyPressure = value;
            }
        }

        /// <summary>
        /// Давление воды в обратном трубопроводе системы теплоснабжения
        /// </summary>
        public Byte DefaultReturnPressure
        {
            get => this.Model.DefaultReturnPressure;
            set
            {
                this.SetModified();
                this.Model.DefaultReturnPressure = value;
            }
        }

        /// <summary>
        /// Расчетная температура холодной воды летом (в качестве исходных данных)
        /// </summary>
        public float DefaultColdWaterSummerTemp
        {
            // Float, so fractional and negative temperatures are allowed, unlike the byte
            // pressures above.
            get => this.Model.DefaultColdWaterSummerTemp;
            set
            {
                this.SetModified();
                this.Model.DefaultColdWaterSummerTemp = value;
            }
        }
        /// <summary>
        /// Расчетная температура холодной воды зимой (в качестве исходных данных)
        /// </summary>
        public float DefaultColdWaterWinterTemp
        {
            get => this.Model.DefaultColdWaterWinterTemp;
            set
            {
                this.SetModified();
                this.Model.DefaultColdWaterWinterTemp = value;
            }
        }

        /// <summary>
        /// Расчетная температура наружного воздуха для проектирования отопления
        /// </summary>
        public float DefaultMinOutdoorTemp
        {
            get => this.Model.DefaultMinOutdoorTemp;
            set
            {
                this.SetModified();
                this.Model.DefaultMinOutdoorTemp = value;
            }
        }

        /// <summary>
        /// Задает отображение давления «избыточное» или «абсолютное»
        /// </summary>
        public PressureDisplayType PressureDisplayType
        {
            get => this.Model.PressureDisplayType;
            set
            {
                this.SetModified();
                this.Model.PressureDisplayType = value;
            }
        }

        private void SetModified()
        {
            IsModified = true;
        }

        internal void SetUnmodified()
        {
            IsModified = false;
        }
    }
}
