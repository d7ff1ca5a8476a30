/*
 * Profile of an SCM channel with an id and a required title; validation rejects a null, empty or
 * whitespace-only Title, and ToString returns that title.
 */
using Rallatro.Core;
using System.ComponentModel.DataAnnotations;

namespace Rallatro.Models
{
    /// <summary>
    /// Профиль SCM-канала
    /// </summary>
    public class ScmProfile : IUniqueObject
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
        [Required]
        public string Title
        {
            get;
            set;
        }

        /// <summary>
        /// Returns null when Title was never set.
        /// </summary>
        public override string ToString()
        {
            return Title;
        }
    }
}
