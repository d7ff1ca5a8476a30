using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Rallatro.Core;

namespace Rallatro.Models
{
    /// <summary>
    /// Тип работы на объекте учета
    /// </summary>
    [Rallatro.Models.Annotations.DocIgnore]
    public class NodeJobType : IUniqueObject
    {
        /// <summary>
        /// Идентификатор
        /// </summary>
        public int Id
        {
            get;
            set;
        }

        /// <summary>
        /// Наименование
        /// </summary>
        [Required]
        [StringLength(128, MinimumLength = 1)]
        public string Title
        {
            get;
            set;
        }

        /// <summary>
        /// Показывает, является ли тип системным
        /// </summary>
        [NotMapped]
        public bool IsSystem
        {
            get
            {
                // Ids 1 to 99 are system types: Id 99 gives true, 100 gives false, and 0 on an
                // unsaved type gives false. Not stored, as it is NotMapped.
                return this.Id > 0 && this.Id < 100;
            }
        }

		public override string ToString()
		{
			return this.Title;
		}
	}
}
