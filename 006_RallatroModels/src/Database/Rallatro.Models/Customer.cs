using Rallatro.Core;
using Rallatro.Models.Annotations;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Rallatro.Models
{
    /// <summary>
    /// Потребитель
    /// </summary>
    [DocIgnore]
    [Table("Customer")]
    public class Customer : IUniqueObject
    {
        /// <summary>
        /// Максимально допустимая длина строки с наименованием потребителя
        /// </summary>
        public const int MaxTitleLength = 255;

        /// <summary>
        /// Максимально допустимая длина строки с ОКТМО потребителя
        /// </summary>
        public const int MaxVatIdLength = 12;

        /// <summary>
        /// Идентификатор
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Наименование обслуживаемого потребителя
        /// </summary>
        [Required(AllowEmptyStrings = false)]
        [StringLength(MaxTitleLength, MinimumLength = 1)]
        public string Title { get; set; }

        /// <summary>
        /// ОКТМО
        /// </summary>
        [StringLength(MaxVatIdLength)]
        public string VatId { get; set; } = string.Empty;

        /// <summary>
        /// Электронная почта организации
        /// </summary>
        [StringLength(50)]
        public string EMail { get; set; } = string.Empty;

        /// <summary>
        /// Контактный телефон организации
        /// </summary>
        public string Phone { get; set; } = string.Empty;

        /// <summary>
        /// ФИО руководителя
        /// </summary>
        public string ExecutiveName { get; set; } = string.Empty;

        /// <summary>
        /// Должность руководителя
        /// </summary>
        public string ExecutivePosition { get; set; } = string.Empty;

        /// <summary>
        ///  Признак, показывающий, что потребитель является физическим лицом
        /// </summary>
        public bool IsNaturalPerson { get; set; }

        /// <summary>
        /// Shows the customer by Title, which has no initializer and may be null on a fresh
        /// instance, unlike the other strings, which default to empty. Length rules: Title 1–255,
        /// VatId up to 12, EMail up to 50. Phone and the executive fields have no length attribute
        /// here.
        /// </summary>
        public override string ToString() => Title;
    }
}
