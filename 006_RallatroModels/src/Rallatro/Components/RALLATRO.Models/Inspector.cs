/*
 * Describes an inspector at a utility supplier and maps the type to the Inspector table. Each text
 * length limit is a public constant, and the StringLength attribute of the matching property reads
 * it. Other code can therefore check input against the same numbers. Description and
 * ShortDescription give each reported field a readable name and a short code name. ReportIgnore
 * leaves the two identifiers out of reports. Name is required and cannot be empty. Post, Phone,
 * Email and Comment start as empty strings, so they are not null on a new object.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Rallatro.Core;
using Rallatro.Models.Annotations;
using Rallatro.Utils;

namespace Rallatro.Models
{
    /// <summary>
    /// Класс, представляющий информацию о ревизоре
    /// на предприятии поставщике коммунального ресурса
    /// </summary>
    [DocIgnore]
    [Table("Inspector")]
    public class Inspector: IUniqueObject
    {
        /// <summary>
        /// Limits in characters: Name and Post allow 100, Phone and Email allow 200, Comment allows
        /// 1000. Changing a constant also changes its property's validation limit.
        /// </summary>
        public const int MaxNameLength = 100;
        public const int MaxPostLength = 100;
        public const int MaxPhoneLength = 200;
        public const int MaxEmailLength = 200;
        /// <summary>
        /// Comment has the largest limit; a 1001-character comment fails validation.
        /// </summary>
        public const int MaxCommentLength = 1000;

        /// <summary>
        /// Идентификатор ревизора
        /// </summary>
        [ReportIgnore]
        public int Id { get; set; }
        /// <summary>
        /// ФИО
        /// </summary>
        [Description("Фамилия имя отчество")]
        [ShortDescription("Name")]
        [Required(AllowEmptyStrings = false)]
        [StringLength(MaxNameLength)]
        public string Name { get; set; }

        /// <summary>
        /// Идентификатор
        /// </summary>
        [ReportIgnore]
        [Required]
        [EntityId]
        public int SupplierId { get; set; }
        
        /// <summary>
        /// Должность ревизора
        /// </summary>
        [Description("Должность")]
        [ShortDescription("Post")]
        [StringLength(MaxPostLength)]
        public string Post { get; set; } = string.Empty;
        /// <summary>
        /// Телефон ревизора
        /// </summary>
        [Description("Номер телефона")]
        [ShortDescription("Phone")]
        [StringLength(MaxPhoneLength)]
        public string Phone { get; set; } = string.Empty;
        /// <summary>
        /// Электронная почта
        /// </summary>
        [Description("Адрес электронной почты")]
        [ShortDescription("Email")]
		[StringLength(MaxEmailLength)]
        public string Email { get; set; } = string.Empty;
        /// <summary>
        /// Комментарий
        /// </summary>
        [Description("Описание")]
        [ShortDescription("Comment")]
		[StringLength(MaxCommentLength)]
        public string Comment { get; set; } = string.Empty;
    }
}
