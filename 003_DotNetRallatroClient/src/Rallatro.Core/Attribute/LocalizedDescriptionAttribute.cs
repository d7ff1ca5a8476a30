using System;
using System.ComponentModel;
using System.Resources;

namespace Rallatro.Localization
{
    /// <summary>
    /// Описание, текст которого берётся из ресурсов по ключу (для текущего языка интерфейса).
    /// Если ресурс не найден, используется описание по умолчанию.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class LocalizedDescriptionAttribute : DescriptionAttribute
    {
        private readonly string resourceKey;
        private readonly Type resourceType;

        /// <param name="description">Описание по умолчанию.</param>
        /// <param name="resourceKey">Ключ строки в ресурсах.</param>
        /// <param name="resourceType">Класс ресурсов (со статическим свойством ResourceManager).</param>
        public LocalizedDescriptionAttribute(string description, string resourceKey, Type resourceType)
            : base(description)
        {
            this.resourceKey = resourceKey;
            this.resourceType = resourceType;
        }

        /// <summary>
        /// Описание из ресурсов, иначе описание по умолчанию.
        /// </summary>
        public override string Description
        {
            get
            {
                var manager = resourceType?.GetProperty("ResourceManager")?.GetValue(null) as ResourceManager;
                return manager?.GetString(resourceKey) ?? DescriptionValue;
            }
        }
    }
}
