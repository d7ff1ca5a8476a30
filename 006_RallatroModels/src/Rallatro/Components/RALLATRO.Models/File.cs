using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Rallatro.Core;

namespace Rallatro.Models
{
    /// <summary>
    /// Файл
    /// </summary>
    [Table("File")]
    public class File : IUniqueObject
    {
        /// <summary>
        /// Maximum tag length; no property in this class uses it.
        /// </summary>
        public const int MaxTagLength = 100;
       
        /// <summary>
        /// Maximum FileName length, enforced by StringLength. FileName is required and must not be
        /// empty.
        /// </summary>
        public const int MaxFileName = 260;
        /// <summary>
        /// Идентификатор файла
        /// </summary>
        public int Id { get; set; }

        [Required(AllowEmptyStrings = false)]
        [StringLength(MaxFileName)]
        /// <summary>
        /// Имя файла
        /// </summary>
        public string FileName { get; set; } = string.Empty;

        /// <summary>
        /// Длина содержимого
        /// </summary>
        public long Length { get; set; }

        /// <summary>
        /// Длина содержимого во внешнем источнике
        /// </summary>
        public long? ExternalLength { get; set; }

        /// <summary>
        /// Хэш содержимого
        /// </summary>
        public byte[] Hash { get; set; } = Array.Empty<byte>();

        /// <summary>
        /// Время создания
        /// </summary>
        public DateTime CreationTime { get; set; }

        /// <summary>
        /// Время изменения содержимого
        /// </summary>
        public DateTime LastWriteTime { get; set; }

        /// <summary>
        /// Миниатюра
        /// </summary>
        public byte[]? Thumbnail { get; set; }
    }
}
