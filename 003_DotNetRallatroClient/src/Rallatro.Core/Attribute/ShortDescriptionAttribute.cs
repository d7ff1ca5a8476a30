using System;

namespace Rallatro.Utils
{
    /// <summary>
    /// Краткое описание (сокращённое название) значения перечисления или свойства.
    /// Читается методом <see cref="EnumUtils.GetShortDescription"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class ShortDescriptionAttribute : Attribute
    {
        /// <summary>
        /// Краткое описание.
        /// </summary>
        public string ShortDescription { get; }

        /// <param name="shortDescription">Краткое описание.</param>
        public ShortDescriptionAttribute(string shortDescription)
        {
            ShortDescription = shortDescription;
        }
    }
}
