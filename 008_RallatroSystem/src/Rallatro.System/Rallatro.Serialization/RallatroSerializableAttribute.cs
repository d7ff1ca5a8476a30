using System;

namespace Rallatro.Serialization
{
    /// <summary>
    /// Атрибут, помечающий объект как сериализуемый.
    /// Любой сериализуемый тип должен наследоваться
    /// от базового типа <see cref="object"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class RallatroSerializableAttribute: Attribute
    {
        /// <summary>
        /// Создает атрибут.
        /// </summary>
        public RallatroSerializableAttribute()
        {
        }
    }
}
