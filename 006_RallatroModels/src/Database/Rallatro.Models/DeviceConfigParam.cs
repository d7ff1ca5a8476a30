using Rallatro.Data;
using Rallatro.Models.Annotations;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Rallatro.Models
{
    /// <summary>
    /// Параметр конфигурации прибора учёта
    /// </summary>
    public class DeviceConfigParam
    {
        /// <summary>
        /// Идентификатор, неизменяемый при обновлениях модели
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Название параметра
        /// </summary>
        [Required(AllowEmptyStrings = true)]
        public string Title { get; set; }

        /// <summary>
        /// Описание параметра
        /// </summary>
        [Required(AllowEmptyStrings = true)]
        public string Comment { get; set; }

        /// <summary>
        /// Тип данных параметра для хранения в БД
        /// Возможно: I - целые числа, F - вещественные числа, S - строка, D - дата, T - время, B - флаг
        /// </summary>
        public char DataType { get; set; }

        /// <summary>
        /// Обобщённый тип параметра
        /// </summary>
        [Column("GeneralDeviceConfigParamId")]
        public GeneralDeviceConfigParam? GeneralParamType { get; set; }

        /// <summary>
        /// Nullable, so null means no number is stored for this parameter.
        /// </summary>
        public int? HeatLeadInNum { get; set; }

        /// <summary>
        /// Held as int in the model but mapped to a smallint column, so a value must fit in
        /// -32768..32767 to be stored.
        /// </summary>
        [Column(TypeName = "smallint")]
        public int? ChannelNum { get; set; }

        /// <summary>
        /// Идентификатор модели оборудования
        /// </summary>
        public int EquipmentModelId { get; set; }

        /// <summary>
        /// Адрес в памяти прибора для чтения параметра
        /// </summary>
        public int? ReadAddress { get; set; }

        /// <summary>
        /// Тип данных чтения параметра
        /// </summary>
        public int? ReadDataType { get; set; }

        /// <summary>
        /// Код параметра драйвера УСПД
        /// </summary>
        public string? DriverCode { get; set; }
    }
}
