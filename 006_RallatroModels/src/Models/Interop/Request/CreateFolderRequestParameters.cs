#nullable enable
using System;
using System.ComponentModel.DataAnnotations;

namespace Rallatro.Interop {
    /// <summary>
    /// FileName is validated to at most 260 characters. NodeJobId is optional.
    /// </summary>
    public class CreateNodeFileRequestParameters {
        public int? NodeJobId { get; set; }
        /// <summary>
        /// Имя файла.
        /// </summary>
        [StringLength (260)]
        public string FileName { get; set; } = null!;

        /// <summary>
        /// Время изменения файла.
        /// </summary>
        public DateTime LastWriteTime { get; set; }
        /// <summary>
        /// Признак общего доступа к файлу.
        /// </summary>
        public bool PublicFile { get; set; }
    }
}
