namespace Rallatro.Data
{
    /// <summary>
    /// Describes one device configuration parameter. All values are fixed at construction by code
    /// in this assembly.
    /// </summary>
    public class DeviceConfigParam
    {
        /// <summary>
        /// Получает идентификатор параметра.
        /// </summary>
        public int Id { get; private set; }

        /// <summary>
        /// Получает имя (строковый код) параметра конфигурации.
        /// </summary>
        public string Title { get; private set; }

        /// <summary>
        /// Получает описание параметра. Если описания нет, то возвращается null.
        /// </summary>
        public string Comment { get; private set; }

        /// <summary>
        /// Получает тип данных параметра.
        /// </summary>
        public char DataType { get; private set; }

        /// <summary>
        /// Тип общего для всех устройств параметра. Если параметр общий, то далее вычисляется его код в соответствии с номером ввода и номером канала.
        /// </summary>
        public GeneralDeviceConfigParam GeneralParamType { get; private set; }

        /// <summary>
        /// Null when the parameter is not bound to an input. The same holds for ChannelNumber and a
        /// channel.
        /// </summary>
        public int? HeatLeadIn { get; private set; }

        public int? ChannelNumber { get; private set; }

        /// <summary>
        /// No argument is checked. Comment, HeatLeadIn and ChannelNumber may be null.
        /// </summary>
        internal DeviceConfigParam(int id, string title, string comment, char dataType,  GeneralDeviceConfigParam generalParamType, int? heatLeadInNum, int? channelNum)
        {
            Id = id;
            Title = title;
            Comment = comment;
            DataType = dataType;
            GeneralParamType = generalParamType;
            HeatLeadIn = heatLeadInNum;
            ChannelNumber = channelNum;
        }
    }
}
