using Rallatro.Analysis;

namespace Rallatro.Core
{
    /// <summary>
    /// Представляет температурный график.
    /// </summary>
    public sealed class ContractTemperature
	{
        /// <summary>
        /// Температура сетевой воды в подающей магистрали.
        /// </summary>
        public byte MinTemp
        {
            get { return minTemp; }
            set { isModified = true; minTemp = value; }
        }
        byte minTemp;

        /// <summary>
        /// Температура сетевой воды в обратной магистрали.
        /// </summary>
        public byte MaxTemp
        {
            get { return maxTemp; }
            set { isModified = true; maxTemp = value; }
        }
        byte maxTemp;

        /// <summary>
        /// Температура излома в подающей магистрали.
        /// </summary>
        public byte LowBreakTemp
        {
            get { return lowBreakTemp; }
            set { isModified = true; lowBreakTemp = value; }
        }
        byte lowBreakTemp;

        /// <summary>
        /// Температура излома в обратной магистрали.
        /// </summary>
        public byte HighBreakTemp
        {
            get { return highBreakTemp; }
            set { isModified = true; highBreakTemp = value; }
        }
        byte highBreakTemp;

        /// <summary>
        /// Минимальная температура наружного воздуха.
        /// </summary>
        public short MinOutdoorTemp
        {
            get { return minOutdoorTemp; }
            set { isModified = true; minOutdoorTemp = value; }
        }
        short minOutdoorTemp;

        /// <summary>
        /// Тип анализа соответствия температурному графику.
        /// </summary>
        public TemperatureComplianceAnalysisType AnalysisType
        {
            get { return analysisType; }
            set { analysisType = value; isModified = true; }
        }
        TemperatureComplianceAnalysisType analysisType;


        /// <summary>
		/// Возвращает коллекцию записей с контрольными параметрами отопительного графика.
		/// </summary>
		public ContractTemperatureCollection Records 
		{
			get { return records; }
		}
        ContractTemperatureCollection records = new ContractTemperatureCollection();

        #region Modified Status

        bool isModified;

        internal bool IsModified
        {  // Проверяем признак изменения объекта и всех его элементов
            get
            {
                if (isModified) return true;
                if (records.IsModified) return true;
                return false;
            }
        }

        internal void SetUnmodified()
        { // Сбрасываем признаки изменения объекта и всех его элементов
            isModified = false;
            records.SetUnmodified();
        }
        #endregion

        internal ContractTemperature()
		{ }

        internal ContractTemperature(byte minTemp,byte maxTemp,byte lowBreakTemp,byte highBreakTemp,short minOutdoorTemp,
            TemperatureComplianceAnalysisType analysisType,ContractTemperatureCollection records)
        {
            this.minTemp = minTemp;
            this.maxTemp = maxTemp;
            this.lowBreakTemp = lowBreakTemp;
            this.highBreakTemp = highBreakTemp;
			this.minOutdoorTemp = minOutdoorTemp;            
			this.analysisType = analysisType;
			this.records = records;
        }

        /// <summary>
        /// Представляет температурный график в виде строки.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}/{1} для tнв={2}",MaxTemp,MinTemp,MinOutdoorTemp);
        }
    }
}
