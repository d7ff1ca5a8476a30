using Rallatro.Core;
using Rallatro.Administration;
using Rallatro.Models;
using System.ComponentModel.DataAnnotations;

namespace Rallatro.Interop
{
    /// <summary>
    /// Контракт права доступа
    /// </summary>
    public class AccessRightObject
    {
        /// <summary>
        /// Идентификатор права
        /// </summary>
        public AccessRight Id { get; set; }

        /// <summary>
        /// Текст права
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Строковая константа соответствующая типу AccessRight
        /// </summary>
        public string ConstName { get; set; }

        /// <summary>
        /// Группа прав
        /// </summary>
        public string GroupTitle { get; set; }

        /// <summary>
        /// The display text is the title. It stays null when only the id-and-group constructor was
        /// used.
        /// </summary>
        public override string ToString()
        {
            return this.Title;
        }

        public AccessRightObject() { }
        /// <summary>
        /// This sets only the id and the group. Title and ConstName remain null until assigned.
        /// </summary>
        public AccessRightObject(AccessRight id, string groupTitle)
        {
            Id = id;
            GroupTitle = groupTitle;
        }
    }
}
