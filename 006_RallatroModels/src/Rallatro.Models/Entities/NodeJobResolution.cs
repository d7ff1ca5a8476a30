/*
 * Lookup row of the NodeJobResolution table: an id and a title that validation requires to be
 * neither empty nor whitespace-only.
 */
using System.ComponentModel.DataAnnotations;

namespace Rallatro.Models
{
    [Rallatro.Models.Annotations.DocIgnore]
    [System.ComponentModel.DataAnnotations.Schema.Table("NodeJobResolution")]
    public class NodeJobResolution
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
        /// Название
        /// </summary>
        [Required(AllowEmptyStrings = false)]
        public string Title
        {
            get;
            set;
        }

		/// <summary>
		/// Returns Title as is, so the result is null while Title is unset.
		/// </summary>
		public override string ToString()
		{
			return this.Title;
		}
    }
}
