/*
 * Holds the heat system number and the flow and return channel numbers for a measure point,
 * tracking any set through IsModified. ToString builds a short label from them.
 */
namespace Rallatro.Core
{
    /// <summary>
    /// Привязка точки учета к одному или нескольким каналам.
    /// </summary>
    public class MeasurePointChannelBinding
    {
        private byte heatSystemNumber;
        /// <summary>
        /// Номер ТВ/ТС
        /// </summary>
        public byte HeatSystemNumber
        {
            get
            {
                return this.heatSystemNumber;
            }
            set
            {
                // Every setter marks a change, even when the value is unchanged; a new instance
                // starts unmodified since fields default to 0.
                heatSystemNumber = value;
                IsModified = true;
            }
        }

        private int flowChannelNumber;
        /// <summary>
        /// Номер канала на подающем трубопроводе
        /// </summary>
        public int FlowChannelNumber
        {
            get
            {
                return this.flowChannelNumber;
            }
            set
            {
                flowChannelNumber = value;
                IsModified = true;
            }
        }

        private int returnChannelNumber;
        /// <summary>
        /// Номер канала на обратном трубопроводе
        /// </summary>
        public int ReturnChannelNumber
        {
            get
            {
                return this.returnChannelNumber;
            }
            set
            {
                returnChannelNumber = value;
                IsModified = true;
            }
        }

        public override string ToString()
        {
            string heatSystem = "";
            // A heat system number of 0 is left out of the label; for example 0, 3, 4 gives "Под.:
            // 3, Обр.: 4" and 2, 3, 4 gives "ТВ 2, Под.: 3, Обр.: 4".
            if (this.HeatSystemNumber > 0)
            {
                heatSystem += $"ТВ {this.HeatSystemNumber}, ";
            }
            heatSystem += $"Под.: {this.FlowChannelNumber}, Обр.: {this.ReturnChannelNumber}";
            return heatSystem;
        }

        internal bool IsModified { get; private set; } = false;
        /// <summary>
        /// Only resets the flag; values stay as set.
        /// </summary>
        internal void SetUnmodified()
        {
            IsModified = false;
        }
    }
}
