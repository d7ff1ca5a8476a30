namespace Rallatro.Interop
{
    using Rallatro.Data;
    using Rallatro.Serialization;

    /// <summary>
    /// Содержит описание параметра устройства в рамках модели контроллера.
    /// </summary>
    [RallatroSerializable]
    internal class DeviceConfigParam
    {
        /// <summary>
        /// Уникальный идентификатор объекта
        /// </summary>
        public int Id { get; private set; }
        /// <summary>
        /// Наименование параметра
        /// </summary>
        public string Title { get; private set; }
        /// <summary>
        /// Комментарий
        /// </summary>
        public string Comment { get; private set; }
        /// <summary>
        /// Тип значения параметра
        /// </summary>
        public char DataType { get; private set; }
        /// <summary>
        /// Тип общего параметра
        /// </summary>
        public GeneralDeviceConfigParam GeneralParamType { get; private set; }
        /// <summary>
        /// Порядковый номер тепловводов
        /// </summary>
        public int? HeatLeadInNum { get; private set; }
        /// <summary>
        /// Порядковый номер измерительных каналов для данного параметра
        /// </summary>
        public int? ChannelNum { get; private set; }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="DeviceConfigParam">DeviceConfigParam</see>.
        /// </summary>
        /// <param name="id">Уникальный идентификатор объекта.</param>
        /// <param name="title">Наименование параметра.</param>
        /// <param name="comment">Комментарий.</param>
        /// <param name="dataType">Тип значения параметра.</param>
        /// <param name="generalParamType">Тип общего параметра.</param>
        /// <param name="heatLeadInNum">Порядковый номер тепловводов.</param>
        /// <param name="channelNum">Порядковый номер измерительных каналов для данного параметра.</param>
        internal DeviceConfigParam(
            int id,
            string title,
            string comment,
            char dataType,
            GeneralDeviceConfigParam generalParamType,
            int? heatLeadInNum,
            int? channelNum)
        {
            // The properties have private setters, so outside deserialization this constructor is
            // the only way to fill them. Values are stored exactly as given: title and comment may
            // be null, and a null heatLeadInNum or channelNum is kept as null rather than replaced
            // by a number. The parameterless constructor leaves every property at its default, so
            // Id is 0, DataType is '\0' and GeneralParamType is the zero value of its enum.
            this.Id = id;
            this.Title = title;
            this.Comment = comment;
            this.DataType = dataType;
            this.GeneralParamType = generalParamType;
            this.HeatLeadInNum = heatLeadInNum;
            this.ChannelNum = channelNum;
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="DeviceConfigParam">DeviceConfigParam</see>.
        /// </summary>
        public DeviceConfigParam()
        {
        }
    }
}
