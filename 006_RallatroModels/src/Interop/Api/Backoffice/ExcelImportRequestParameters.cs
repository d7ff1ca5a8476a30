using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Параметры запроса на импорт Excel файла
    /// </summary>
    public class ExcelImportRequestParameters
    {
        /// <summary>
        /// Файл Excel с данными МКД.
        /// </summary>
        [Required]
        public byte[] ExcelFileContent { get; set; }

        /// <summary>
        /// Признак необходимости перезаписи существующих данных в БД
        /// (по умолчанию - false).
        /// </summary>
        public bool Overwrite { get; set; }

        /// <summary>
        /// Идентификатор МКД для импорта помещений.
        /// </summary>
        public int? HouseId { get; set; }

        /// <summary>
        /// Флаг, указывающий следует ли импортировать только помещения МКД
        /// </summary>
        public bool ImportHouse { get; set; }
    }
}
