using System;
using System.ComponentModel.DataAnnotations;

namespace Rallatro.Models
{
    /// <summary>
    /// Описывает клиентское приложение для API.
    /// </summary>
    public class ClientApplication
    {
        /// <summary>
        /// Идентификатор клиента.
        /// </summary>
        [Key]
        public Guid ClientId { get; set; }

        /// <summary>
        /// Секретный ключ клиента.
        /// </summary>
        [Required]
        public string ClientSecret { get; set; }

        /// <summary>
        /// Название клиентского приложения.
        /// </summary>
        [Required]
        public string Title { get; set; } = string.Empty;

        /// <summary>
        /// Возвращаемый URI.
        /// </summary>
        [Required]
        public string RedirectUri { get; set; } = string.Empty;
    }
}
