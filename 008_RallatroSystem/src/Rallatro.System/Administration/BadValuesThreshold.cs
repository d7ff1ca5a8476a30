/*
 * Wraps one threshold model for a data parameter and exposes its nullable Low and High bounds as
 * doubles, with NaN standing for "no bound". It also records whether either bound was written
 * since the last SetUnmodified.
 */
namespace Rallatro.Administration
{
    using System;
    using Rallatro.Data;

    public class BadValuesThreshold
    {
        internal Models.BadValuesThreshold Model { get; private set; }
        public bool IsModified { get; private set; }

        public DataParameter DataParameter => this.Model.DataParameter;
        public double Low
        {
            // A null bound reads as NaN and writing NaN stores null, so a bound of 5 round-trips
            // as 5 while an unset bound stays null.
            get => this.Model.Low ?? Double.NaN;
            set
            {
                this.SetModified();
                this.Model.Low = double.IsNaN(value) ? (double?)null : value;
            }
        }
        public double High
        {
            get => this.Model.High ?? Double.NaN;
            set
            {
                this.SetModified();
                this.Model.High = double.IsNaN(value) ? (double?)null : value;
            }
        }

        internal BadValuesThreshold(Models.BadValuesThreshold model)
        {
            this.Model = model ?? throw new ArgumentNullException(nameof(model));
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
