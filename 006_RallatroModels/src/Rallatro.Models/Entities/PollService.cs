using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Rallatro.Core;

namespace Rallatro.Models
{
    /// <summary>
    /// Сервер опроса: служба опроса или RTU 
    /// </summary>
    [Rallatro.Models.Annotations.DocIgnore]
    [Table("PollService")]
    public class PollService : IUniqueObject
    {
        public int Id
        {
            get;
            set;
        }

        public EntityIdentifier<PollService> GetId()
        {
            // Wraps the current Id value; later changes to Id do not affect an identifier already
            // returned.
            return new EntityIdentifier<PollService>(this.Id);
        }

        /// <summary>
        /// Описание
        /// </summary>
        [Required(AllowEmptyStrings = false)]
        public string Title
        {
            // Validation rejects null, empty and whitespace-only titles.
            get;
            set;
        }

        /// <summary>
        /// IP-адрес
        /// </summary>
        public string IpAddress { get; set; } = string.Empty;

        /// <summary>
        /// Признак выполнения отладки
        /// </summary>
        public bool DebugEnabled
        {
            get;
            set;
        }

        /// <summary>
        /// Токен
        /// </summary>
        public string? Token
        {
            get;
            set;
        }

        /// <summary>
        /// Параметры соединения
        /// </summary>
        public PollServiceOnlineParameters? OnlineParameters
        {
            // Nullable; read it with a null check.
            get;
            set;
        }
    }
}
